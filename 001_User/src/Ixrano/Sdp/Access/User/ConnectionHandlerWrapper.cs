using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Ixrano.Sdp.UserFramework;

namespace Ixrano.Sdp.Access.User
{
	public partial class ConnectionHandlerWrapper
	{
		/// <summary>
		/// Offers the certificates of the native list in the certificate dialog; each keeps its index
		/// in the list. Returns the one chosen, or null when none was selected.
		/// </summary>
		internal unsafe Certificate GetCertificate(std.CertificateVector* certList)
		{
			ObservableCollection<Certificate> certificates = new ObservableCollection<Certificate>();
			uint count = *(uint*)((sbyte*)certList + 24);
			for (uint index = 0U; index < count; index++)
			{
				certificates.Add(new Certificate(new string(Module1.GetCString(Module1.GetCertificateAt(certList, index))), index));
			}
			object returnValue = System.Windows.Application.Current.Dispatcher.Invoke(new GetCertificateDelegate(this.OnCertificateRequired), DispatcherPriority.Normal, new object[] { certificates });
			return returnValue as Certificate;
		}

		private Certificate OnCertificateRequired(ObservableCollection<Certificate> certificates)
		{
			this.Certificates = certificates;
			this.CurrentCertificate = null;
			this.ShowView("Ixrano.Sdp.Access.UI.CertDialog");
			return this.CurrentCertificate;
		}

		/// <summary>
		/// The login dialog stores the entered credentials on the wrapper; cancelling it gives null.
		/// </summary>
		private Credentials OnLoginRequired()
		{
			return this.ShowView("Ixrano.Sdp.Access.UI.LoginDialog") ? this.CurrentCredentials : null;
		}

		private Credentials OnPasswordExpired()
		{
			return this.ShowView("Ixrano.Sdp.Access.UI.ChangePasswordDialog") ? this.CurrentCredentials : null;
		}

		/// <summary>
		/// The views live in the Access UI assembly beside this one, which is found by name. Returns
		/// true when the dialog was closed with OK.
		/// </summary>
		private bool ShowView(string viewName)
		{
			string root = Path.GetDirectoryName(typeof(ConnectionHandlerWrapper).Assembly.Location);
			Window window = (Window)Activator.CreateInstanceFrom(Path.Combine(root, "AccessUI.dll"), viewName).Unwrap();
			((IView)window).Initialize(this);
			window.Owner = System.Windows.Application.Current.MainWindow;
			return window.ShowDialog() == true;
		}
	}
}
