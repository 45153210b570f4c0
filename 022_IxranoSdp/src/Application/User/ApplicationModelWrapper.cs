using System;
using System.Windows.Controls;
using System.ComponentModel;
using Ixrano.Sdp.UserFramework.User;
using ufw;
using Ixrano.Sdp.Authorizer.Enterprise;
using Ixrano.Sdp.EventBroker;

namespace Ixrano.Sdp.Application.User
{
    /// <summary>
    /// Tracks license authorization and key mode for the application view and reports the current
    /// permission level.
    /// </summary>
    public class ApplicationModelWrapper : ModelWrapper, INotifyPropertyChanged
    {
        #region Enum Definitions

        public enum ReleaseTypes
        {
            RELEASE = 0, PRELIMINARY = 1, FIELDTEST = 2
        }

        #endregion

        #region Data Members

        ApplicationModelWrapper _wrapper;

        string _serviceName;

        unsafe IService* _showAllJobTypesService;
        unsafe IWorkspace* _showAllJobTypesWorkspace;

        bool _isAuthorized;

        bool _isSDP3InUSBKeyMode;
        bool _isSDP3InSWKeyMode;
        bool _exactlyOneValidLicenseKeyFound;

        #endregion

        #region External Event Subscription

        void SubscribeForExternalEvents()
        {
            // The handler is keyed by the event name string, so subscribe and unsubscribe must use
            // the identical name to pair up.
            EventManager.Event<GenericEventArgs<LicenseValidityStatus>>("Authorizer.AuthenticationStatus").Activated += AuthenticationStatusChanged;
        }

        void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<LicenseValidityStatus>>("Authorizer.AuthenticationStatus").Activated -= AuthenticationStatusChanged;
        }

        #endregion

        #region External Event Handler

        void AuthenticationStatusChanged(object sender, GenericEventArgs<LicenseValidityStatus> e)
        {
            // Any status other than AUTHORIZED, including unknown values, counts as not
            // authorized.
            _isAuthorized = e.Value == LicenseValidityStatus.AUTHORIZED ? true : false;
            // Notifies through the property name so bindings on IsAuthorized refresh after an
            // external status change.
            NotifyPropertyChanged("IsAuthorized");
        }

        #endregion

        #region Wrapper Methods

        public override void ViewClosing()
        {
            // Detaching here stops the event broker from keeping this model alive and updating it
            // after its view has closed.
            EventManager.Event<GenericEventArgs<LicenseValidityStatus>>("Authorizer.AuthenticationStatus").Activated -= AuthenticationStatusChanged;
        }

        #endregion

        #region Wrapper Properties

        public bool IsAuthorized
        {
            get { return _isAuthorized; }
            set { _isAuthorized = value; NotifyPropertyChanged("IsAuthorized"); }
        }

        /// <summary>
        /// Unlike IsAuthorized, this and the key mode setters raise no change notification, so
        /// bindings will not see later updates.
        /// </summary>
        public bool ExactlyOneValidLicenseKeyFound
        {
            get { return _exactlyOneValidLicenseKeyFound; }
            set { _exactlyOneValidLicenseKeyFound = value; }
        }

        public bool IsSDP3InUSBKeyMode
        {
            get { return _isSDP3InUSBKeyMode; }
            set { _isSDP3InUSBKeyMode = value; }
        }

        public bool IsSDP3InSWKeyMode
        {
            get { return _isSDP3InSWKeyMode; }
            set { _isSDP3InSWKeyMode = value; }
        }

        #endregion

        #region Public API

        /// <summary>
        /// Reads the permission level at call time from the shared authorizer instance, so it is
        /// not cached.
        /// </summary>
        public string GetPermissionLevel()
        {
            return AuthorizerEnterpriseManager.Instance.PermissionHandler.CurrentPermissionValue;
        }
        #endregion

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
                // Finalizer path skips the try/finally and goes straight to the base class.
                base.Dispose(false);
            }
        }
    }
}
