/*
 * Raises named events through EventManager, with this wrapper as sender. The four
 * RaiseSelectionChanged overloads each report a selection change for one kind of native object,
 * passing its pointer as an IntPtr inside GenericEventArgs under a name specific to that kind.
 * SaveInfo and PrintInfo raise argument-free events.
 */
using System;
using Ixrano.Sdp.EventBroker;
using uf = UserFramework.Enterprise;

namespace Ixrano.Sdp.Product.User
{
    public partial class FunctionalNavigatorModelWrapper : NavigatorModelWrapper
    {
		/// <summary>
		/// The event carries only the raw address, so a handler has to cast the IntPtr back to the
		/// matching pointer type, which the event name tells it.
		/// </summary>
		public unsafe void RaiseSelectionChanged(uf.IUseCase* iUseCase)
        {
			EventManager.Invoke(
				"Product.UserFunction.UseCaseSelectionChanged",
				this,
				(EventArgs)new GenericEventArgs<IntPtr>(new IntPtr(iUseCase)));
		}

		public unsafe void RaiseSelectionChanged(uf.IUserFunction* iUserFunction)
        {
			EventManager.Invoke(
				"Product.UserFunction.UserFunctionSelectionChanged",
				this,
				(EventArgs)new GenericEventArgs<IntPtr>(new IntPtr(iUserFunction)));
		}

		public unsafe void RaiseSelectionChanged(uf.IUserFunctionCategory* iUserFunctionCategory)
        {
			EventManager.Invoke(
				"Product.UserFunction.UserFunctionCategorySelectionChanged",
				this,
				(EventArgs)new GenericEventArgs<IntPtr>(new IntPtr(iUserFunctionCategory)));
		}

		public unsafe void RaiseSelectionChanged(Product2.IProduct* iProduct)
        {
			EventManager.Invoke(
				"Product.UserFunction.ProductSelectionChanged",
				this,
				(EventArgs)new GenericEventArgs<IntPtr>(new IntPtr(iProduct)));
		}

		public void SaveInfo()
		{
			EventManager.Invoke("Product.SaveInfo", this, new EventArgs());
		}
		public void PrintInfo()
		{
			EventManager.Invoke("Product.PrintInfo", this, new EventArgs());
		}
    }
}
