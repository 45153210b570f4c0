/*
 * Connects a native access layer to a WPF user interface. The factory and wrapper classes turn raw
 * native interface pointers into managed objects that hold the pointer. ConnectionHandlerWrapper
 * handles prompts that can be raised off the UI thread, such as login, expired passwords and
 * connection errors. It runs each prompt synchronously through the application Dispatcher, shows
 * an ExtendedMessageBox with caption and text looked up in the "Access" resource group, and passes
 * the dialog's result back to the caller.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using Ixrano.Sdp.UserFramework.UI;
using Ixrano.Sdp.UserFramework.User;
using ufw;

namespace Ixrano.Sdp.Access.User
{
	/// <summary>
	/// Wraps the framework's message box result in a class, so that a value returned through
	/// Dispatcher.Invoke as object can be recovered with an "as" cast.
	/// </summary>
	public class ExtendedMessageBoxResult
	{
		private Ixrano.Sdp.UserFramework.UI.ExtendedMessageBoxResult _res;

		public ExtendedMessageBoxResult(Ixrano.Sdp.UserFramework.UI.ExtendedMessageBoxResult res)
		{
			this._res = res;
		}

		public Ixrano.Sdp.UserFramework.UI.ExtendedMessageBoxResult Result
		{
			get
			{
				return this._res;
			}
		}
	}
	/// <summary>
	/// Pairs a certificate id with its index.
	/// </summary>
	public class Certificate
	{
		private uint _index;

		private string _id;

		public Certificate(string id, uint index)
		{
			this._id = id;
			this._index = index;
		}

		public string Id
		{
			get
			{
				return this._id;
			}
		}

		public uint Index
		{
			get
			{
				return this._index;
			}
		}
	}
	public delegate ExtendedMessageBoxResult DialogResultDelegate();
	public delegate ExtendedMessageBoxResult DialogResultWithArgsDelegate(string p0, string p1);
	public delegate Certificate GetCertificateDelegate(ObservableCollection<Certificate> p0);
	public delegate Credentials GetCredentialsDelegate();
	public class Credentials
	{
		private string _userName;

		private string _currentPassword;

		private string _newPassword;

		private string _newConfirmedPassword;

		public string UserName
		{
			get
			{
				return this._userName;
			}
			set
			{
				this._userName = value;
			}
		}

		public string CurrentPassword
		{
			get
			{
				return this._currentPassword;
			}
			set
			{
				this._currentPassword = value;
			}
		}

		public string NewPassword
		{
			get
			{
				return this._newPassword;
			}
			set
			{
				this._newPassword = value;
			}
		}

		public string NewConfirmedPassword
		{
			get
			{
				return this._newConfirmedPassword;
			}
			set
			{
				this._newConfirmedPassword = value;
			}
		}

		/// <summary>
		/// The pattern matches any single character, so this returns true for any non-empty string
		/// and false for an empty one; Regex.IsMatch throws ArgumentNullException on null.
		/// </summary>
		public static bool IsValidUserName(string userName)
		{
			return Regex.IsMatch(userName, "(\\d|\\D)+", RegexOptions.IgnoreCase);
		}

		public static bool IsValidPassword(string password)
		{
			return Regex.IsMatch(password, "(\\d|\\D)+", RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// Needs a non-empty new password plus an exact, case-sensitive string match with the
		/// confirmation; for example "abc" and "ABC" give false.
		/// </summary>
		public static bool IsValidNewPasswords(string newPassword, string newConfirmedPassword)
		{
			return Regex.IsMatch(newPassword, "(\\d|\\D)+", RegexOptions.IgnoreCase) && newPassword == newConfirmedPassword;
		}
	}
	public partial class ConnectionHandlerWrapper : ModelWrapper
	{
		private Certificate _currentCertificate;

		private ObservableCollection<Certificate> _certificates;

		private Credentials _currentCredentials;

		/// <summary>
		/// Turns a missing or empty "Access" resource into string.Empty, so callers never get null.
		/// </summary>
		private string GetResourceText(string key)
		{
			string text = UIResources.Get<string>("Access", key);
			if (!string.IsNullOrEmpty(text))
			{
				return text;
			}
			return string.Empty;
		}

		public Certificate CurrentCertificate
		{
			get
			{
				return this._currentCertificate;
			}
			set
			{
				this._currentCertificate = value;
			}
		}

		public ObservableCollection<Certificate> Certificates
		{
			get
			{
				return this._certificates;
			}
			set
			{
				this._certificates = value;
			}
		}

		public Credentials CurrentCredentials
		{
			get
			{
				return this._currentCredentials;
			}
			set
			{
				this._currentCredentials = value;
			}
		}

		/// <summary>
		/// Asks Module1 for the remote connection handler, then returns the id Module1 reports for
		/// that handler.
		/// </summary>
		public unsafe int LoginAttempts
		{
			get
			{
				return Module1.GetRemoteHandleId(Module1.GetRemoteConnectionHandler());
			}
		}

		/// <summary>
		/// Maps the error code to a message resource key: CertificateMissing gives
		/// "certificateMissing", InvalidCertificateSelected gives
		/// "invalidCertificateSelectedMoreExists", InvalidCertificate gives "invalidCertificate",
		/// and any other code falls back to "errordefault". The header key is the same for every
		/// error.
		/// </summary>
		public void HandleError(access.IBSAccess.ConnectionError errorCode)
		{
			string errorDialogHeader = "errorDialogHeader";
			string text;
			if (errorCode != access.IBSAccess.ConnectionError.CertificateMissing)
			{
				if (errorCode != access.IBSAccess.ConnectionError.InvalidCertificateSelected)
				{
					if (errorCode != access.IBSAccess.ConnectionError.InvalidCertificate)
					{
						text = "errordefault";
					}
					else
					{
						text = "invalidCertificate";
					}
				}
				else
				{
					text = "invalidCertificateSelectedMoreExists";
				}
			}
			else
			{
				text = "certificateMissing";
			}
			DialogResultWithArgsDelegate method = new DialogResultWithArgsDelegate(this.OnHandleError);
			// Dispatcher.Invoke blocks the calling thread until the OK-only error box closes on
			// the UI thread.
			System.Windows.Application.Current.Dispatcher.Invoke(method, DispatcherPriority.Normal, new object[]
			{
				errorDialogHeader,
				text
			});
		}

		public Credentials Login()
		{
			// Runs OnLoginRequired on the UI thread and waits for it; if it returns anything other
			// than a Credentials instance, the "as" cast yields null.
			object returnValue = System.Windows.Application.Current.Dispatcher.Invoke(new GetCredentialsDelegate(this.OnLoginRequired), DispatcherPriority.Normal, null);
			return returnValue as Credentials;
		}

		public Credentials HandlePasswordExpired()
		{
			// Works like Login but runs OnPasswordExpired, with an empty argument array; a
			// non-Credentials result becomes null.
			object returnValue = System.Windows.Application.Current.Dispatcher.Invoke(new GetCredentialsDelegate(this.OnPasswordExpired), DispatcherPriority.Normal, new object[0]);
			return returnValue as Credentials;
		}

		/// <summary>
		/// Returns true only when the user answers Yes; a null result, another result type
		/// or any other button means false.
		/// </summary>
		public bool HandlePasswordAboutToExpire()
		{
			object returnValue = System.Windows.Application.Current.Dispatcher.Invoke(new DialogResultDelegate(this.OnPasswordAboutToExpire), DispatcherPriority.Normal, new object[0]);
			if (returnValue != null)
			{
				ExtendedMessageBoxResult extendedMessageBoxResult = returnValue as ExtendedMessageBoxResult;
				if (extendedMessageBoxResult != null)
				{
					return extendedMessageBoxResult.Result == Ixrano.Sdp.UserFramework.UI.ExtendedMessageBoxResult.Yes;
				}
			}
			return false;
		}

		/// <summary>
		/// Its two string parameters match DialogResultWithArgsDelegate, which lets HandleError
		/// pass the header key and message key as Invoke arguments.
		/// </summary>
		private ExtendedMessageBoxResult OnHandleError(string headerId, string msgId)
		{
			return new ExtendedMessageBoxResult(this.ShowMessage(headerId, msgId, Ixrano.Sdp.UserFramework.UI.ExtendedMessageBoxImage.Error, Ixrano.Sdp.UserFramework.UI.ExtendedMessageBoxButton.OK));
		}

		private ExtendedMessageBoxResult OnPasswordAboutToExpire()
		{
			// Offers Yes/No buttons, which is what HandlePasswordAboutToExpire compares against
			// Yes.
			return new ExtendedMessageBoxResult(this.ShowMessage("passwordAboutToExpireDialogHeader", "passwordAboutToExpireDialogMessage", Ixrano.Sdp.UserFramework.UI.ExtendedMessageBoxImage.Warning, Ixrano.Sdp.UserFramework.UI.ExtendedMessageBoxButton.YesNo));
		}

		private Ixrano.Sdp.UserFramework.UI.ExtendedMessageBoxResult ShowMessage(string headerId, string msgId, Ixrano.Sdp.UserFramework.UI.ExtendedMessageBoxImage icon, Ixrano.Sdp.UserFramework.UI.ExtendedMessageBoxButton btn)
		{
			string headerText = UIResources.Get<string>("Access", headerId);
			// A missing header becomes an empty caption, so the box still opens.
			string caption = string.IsNullOrEmpty(headerText) ? string.Empty : headerText;
			string messageText = UIResources.Get<string>("Access", msgId);
			string messageBoxText = string.IsNullOrEmpty(messageText) ? string.Empty : messageText;
			ExtendedMessageBox extendedMessageBox = new ExtendedMessageBox();
			return extendedMessageBox.Show(messageBoxText, caption, btn, icon);
		}

		/// <summary>
		/// Both branches pass the disposing flag on to the base class; the finally block makes sure
		/// base disposal still runs when disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
	public class ManagedFactory : IAccessFactory
	{
		/// <summary>
		/// Static, so every factory instance shares the same native pointer.
		/// </summary>
		public unsafe static access.IUSAccess* native;

		/// <summary>
		/// Returns null for a null pointer before calling USAccess.Marshal, which does no null
		/// check of its own.
		/// </summary>
		public unsafe IUSAccess Marshal(access.IUSAccess* pointer)
		{
			if (pointer == null)
			{
				return null;
			}
			return USAccess.Marshal(pointer);
		}

		/// <summary>
		/// Only IUSAccess is supported; asking for any other type throws. An access violation while
		/// reading the pointer is rethrown as a plain Exception, and a null pointer yields null.
		/// </summary>
		public unsafe virtual ToType Marshal<ToType>(IntPtr from)
		{
			Type typeFromHandle = typeof(ToType);
			Type typeFromHandle2 = typeof(IUSAccess);
			if (typeFromHandle2 == typeFromHandle)
			{
				try
				{
					return (ToType)((object)this.Marshal((access.IUSAccess*)from.ToPointer()));
				}
				catch (AccessViolationException)
				{
					throw new Exception("AccsssFactory failed to convert void pointer to access::IUSAccess pointer");
				}
			}
			throw new Exception("AccessFactory can't create type: " + typeFromHandle.ToString());
		}

		public virtual IUSAccess GetIUSAccess()
		{
			return this.IUSAccess;
		}

		public unsafe virtual IUSAccess IUSAccess
		{
			get
			{
				// Each read of this property builds a new USAccess wrapper around the same shared
				// pointer, so two reads return different objects.
				if (ManagedFactory.native != null)
				{
					return USAccess.Marshal(ManagedFactory.native);
				}
				return null;
			}
		}
	}
	public class USAccess : IUSAccess
	{
		/// <summary>
		/// Holds the native pointer it was given; this class never frees it.
		/// </summary>
		private unsafe access.IUSAccess* native;

		public static unsafe IUSAccess Marshal(access.IUSAccess* pointer)
		{
			return new USAccess(pointer);
		}

		private unsafe USAccess(access.IUSAccess* pointer)
		{
			this.native = pointer;
		}
	}
	public class RemoteTunnel : IRemoteTunnel
	{
		private unsafe access.IRemoteTunnel* native;

		/// <summary>
		/// Unlike USAccess.Marshal, this returns null for a null pointer instead of wrapping it.
		/// </summary>
		public static unsafe IRemoteTunnel Marshal(access.IRemoteTunnel* pointer)
		{
			if (pointer == null)
			{
				return null;
			}
			return new RemoteTunnel(pointer);
		}

		public unsafe RemoteTunnel(access.IRemoteTunnel* pointer)
		{
			this.native = pointer;
		}
	}
}
