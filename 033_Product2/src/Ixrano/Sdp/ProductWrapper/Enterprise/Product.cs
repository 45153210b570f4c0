/*
 * Wraps a native product pointer for managed code and can register itself with the hardware
 * manager as its product identifier. SetEvaluatedSops turns a native sops pointer into a managed
 * wrapper on the managed product, RebuildProductCallback runs the rebuild on the WPF GUI thread,
 * and Dispose undoes the registration and releases the product manager.
 */
using System;
using Product2.ent;

namespace Ixrano.Sdp.ProductWrapper.Enterprise
{
	public partial class Product : Ixrano.Sdp.Scomm.Hardware.Facade.IProductIdentifier, IDisposable
	{
		public delegate void CallbackInGuiThreadDelegate(Ixrano.Sdp.Product.Facade.IProgress progress);

		private static Ixrano.Sdp.Product.Facade.IProgress _progress;
		private unsafe Product2.ent.Product* _product;
		private Ixrano.Sdp.Product.Facade.IProduct _managedProduct;
		private unsafe static rb.IRequestBrokerListener* _spaListener;
		private static Product _instance;

		public static Ixrano.Sdp.Product.Facade.IProgress Progress
		{
			get
			{
				return _progress;
			}
			set
			{
				_progress = value;
			}
		}

		public unsafe void SetEvaluatedSops(sops.ISops* sops)
		{
			// A null pointer clears the managed product's evaluated sops instead of being
			// marshalled.
			if (sops == null)
			{
				_managedProduct.EvaluatedSops = null;
				return;
			}
			IntPtr p = new IntPtr(sops);
			Ixrano.Sdp.ScommWrapper.IcsSops evaluatedSops = Ixrano.Sdp.ScommWrapper.IcsSops.Marshal(p);
			_managedProduct.EvaluatedSops = evaluatedSops;
		}

		public static void RebuildProductCallback(Ixrano.Sdp.Product.Facade.IProgress progress)
		{
			// On the dispatcher's own thread the rebuild runs directly, while from any other
			// thread Invoke blocks until the GUI thread has run it.
			if (System.Windows.Application.Current.CheckAccess())
			{
				Product.RebuildProductInGuiThread(progress);
				return;
			}
			System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Product.CallbackInGuiThreadDelegate(Product.RebuildProductInGuiThread), progress);
		}

		public void SetupProductIdentification()
		{
			// Clearing goes through ClearProductIdentifiation or Dispose, which both set this back
			// to null.
			Ixrano.Sdp.Scomm.Hardware.Enterprise.HwManager.Instance.ProductIdentifier = this;
		}

		public void ClearProductIdentifiation()
		{
			Ixrano.Sdp.Scomm.Hardware.Enterprise.HwManager.Instance.ProductIdentifier = null;
		}

		public virtual unsafe int CheckIfProductIsTheSame()
		{
			return global::Module1.CheckIfProductIsTheSame(this._product);
		}

		protected virtual void Dispose(bool e)
		{
			// Only a call with true, as from Dispose(), does this cleanup.
			if (e)
			{
				Ixrano.Sdp.Scomm.Hardware.Enterprise.HwManager.Instance.ProductIdentifier = null;
				_managedProduct = null;
				Ixrano.Sdp.Product.Enterprise.Manager.Instance.Release();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		static Product()
		{
		}
	}
}
