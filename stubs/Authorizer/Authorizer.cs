// Stand-in for the Authorizer business component: the licence and login check of the product,
// which is absent from the commit. It holds no licence keys and reads none, so it never
// authorizes: every authorization ends NOT_AUTHORIZED and is announced on the event broker as
// "Authorizer.AuthenticationStatus". Nothing in it lets the program pass the check.
using System;
using System.ComponentModel;
using Ixrano.Sdp.Authorizer.Enterprise;
using Ixrano.Sdp.Authorizer.Facade;
using Ixrano.Sdp.EventBroker;

namespace Ixrano.Sdp.Authorizer.Enterprise
{
    public enum LicenseValidityStatus
    {
        NOT_VALIDATED = 0,
        NOT_AUTHORIZED,
        AUTHORIZED
    }

    public class AuthorizerEnterpriseManager
    {
        static readonly AuthorizerEnterpriseManager _instance = new AuthorizerEnterpriseManager();

        readonly PermissionHandler _permissionHandler = new PermissionHandler();

        LicenseValidityStatus _status = LicenseValidityStatus.NOT_VALIDATED;

        public static AuthorizerEnterpriseManager Instance
        {
            get { return _instance; }
        }

        public PermissionHandler PermissionHandler
        {
            get { return _permissionHandler; }
        }

        public LicenseValidityStatus Status
        {
            get { return _status; }
        }

        /// <summary>
        /// Validates the licence. No licence key is held, so no permission is granted and the
        /// status becomes NOT_AUTHORIZED; the result is raised as "Authorizer.AuthenticationStatus".
        /// </summary>
        public void Authorize()
        {
            _permissionHandler.CurrentPermissionValue = string.Empty;
            _status = LicenseValidityStatus.NOT_AUTHORIZED;
            EventManager.Invoke("Authorizer.AuthenticationStatus", this, new GenericEventArgs<LicenseValidityStatus>(_status));
        }
    }
}

namespace Ixrano.Sdp.Authorizer.Facade
{
    public class PermissionHandler
    {
        string _currentPermissionValue = string.Empty;

        /// <summary>The permission letter of the validated licence; empty while none is.</summary>
        public string CurrentPermissionValue
        {
            get { return _currentPermissionValue; }
            internal set { _currentPermissionValue = value; }
        }
    }
}

namespace Ixrano.Sdp.Authorizer.AuthorizerUI
{
    public class AuthorizerUserManager
    {
        static readonly AuthorizerUserManager _instance = new AuthorizerUserManager();

        AuthenticationStatusViewModel _statusViewModel;

        public static AuthorizerUserManager Instance
        {
            get { return _instance; }
        }

        public void StartAuthorization()
        {
            AuthorizerEnterpriseManager.Instance.Authorize();
        }

        public AuthenticationStatusViewModel GetAuthenticationStatusViewModel()
        {
            return _statusViewModel ?? (_statusViewModel = new AuthenticationStatusViewModel());
        }
    }

    /// <summary>Status bar content: follows "Authorizer.AuthenticationStatus".</summary>
    public class AuthenticationStatusViewModel : INotifyPropertyChanged
    {
        LicenseValidityStatus _status;

        public event PropertyChangedEventHandler PropertyChanged;

        public AuthenticationStatusViewModel()
        {
            _status = AuthorizerEnterpriseManager.Instance.Status;
            EventManager.Event<GenericEventArgs<LicenseValidityStatus>>("Authorizer.AuthenticationStatus").Activated += StatusChanged;
        }

        public LicenseValidityStatus Status
        {
            get { return _status; }
        }

        void StatusChanged(object sender, GenericEventArgs<LicenseValidityStatus> e)
        {
            _status = e.Value;
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Status"));
            }
        }

        public override string ToString()
        {
            return _status.ToString();
        }
    }
}
