using System;
using System.Windows.Controls;
using System.ComponentModel;
using Ixrano.Sdp.UserFramework.User;
using ufw;
using Ixrano.Sdp.Authorizer.Enterprise;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.ApplicationFramework;
using System.Windows;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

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

        /// <summary>The job type shown, null when no job is shown</summary>
        string _jobType;

        /// <summary>The presenter of the Job component's screens (JobUI.dll, beside this assembly)</summary>
        const string JobPresenter = "Ixrano.Sdp.Job.UI.JobPresenter, JobUI";

        #endregion

        #region Constructor

        public ApplicationModelWrapper()
        {
            // The Authorizer has already announced its status when the main window is created
            _isAuthorized = AuthorizerEnterpriseManager.Instance.Status == LicenseValidityStatus.AUTHORIZED;
            SubscribeForExternalEvents();
        }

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

        /// <summary>The version that App stored from SDP3Application.config</summary>
        public string SDP3VersionNumber
        {
            get { return System.Windows.Application.Current.Properties["SDP3Version"] as string; }
        }

        /// <summary>Release type from SDP3Application.config; RELEASE when not set</summary>
        public ReleaseTypes ReleaseType
        {
            get
            {
                string releaseType = PropertiesHandler.CurrentSdp3ApplicationConfig.Setting("ReleaseType");
                return releaseType.Length == 0
                       ? ReleaseTypes.RELEASE
                       : (ReleaseTypes)Enum.Parse(typeof(ReleaseTypes), releaseType, true);
            }
        }

        public string ReleaseName
        {
            get { return PropertiesHandler.CurrentSdp3ApplicationConfig.Setting("ReleaseName"); }
        }

        #endregion

        #region Public API

        /// <summary>Called when the main window is loaded: brings the view up to the Authorizer's status</summary>
        public void StartUp()
        {
            IsAuthorized = AuthorizerEnterpriseManager.Instance.Status == LicenseValidityStatus.AUTHORIZED;
            ShowInWorkspace("showAllJobTypesWorkspace", JobPresenter, "ShowStartPage");
        }

        /// <summary>Tells whether the application may close; a shown job is closed only if the user agrees</summary>
        public bool Closing()
        {
            if (_jobType == null)
            {
                return true;
            }
            return MessageBox.Show("The job " + _jobType + " is open. Do you want to close MIROTO?", "MIROTO",
                                   MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        public void ShowJob(string jobType)
        {
            _jobType = jobType;
            ShowInWorkspace("centralwidget", JobPresenter, "ShowJob", jobType);
        }

        /// <summary>
        /// Puts the view that a component's presenter (its assembly beside this one, found by name)
        /// creates into the main window's workspace of that name; the view shown there before is closed.
        /// </summary>
        private static void ShowInWorkspace(string workspace, string presenterType, string presenterMethod, params object[] args)
        {
            ContentControl target = CloseWorkspace(workspace);
            Type presenter = Type.GetType(presenterType);
            if (target == null || presenter == null)
                return;
            target.Content = presenter.GetMethod(presenterMethod).Invoke(null, args);
        }

        /// <summary>Closes the view shown in the main window's workspace of that name and empties it</summary>
        private static ContentControl CloseWorkspace(string workspace)
        {
            ContentControl target = System.Windows.Application.Current?.MainWindow?.FindName(workspace) as ContentControl;
            if (target != null)
            {
                (target.Content as Ixrano.Sdp.UserFramework.IView)?.ViewClosing();
                target.Content = null;
            }
            return target;
        }

        /// <summary>The ended job's screen is closed, so the menus no longer reach it</summary>
        public void ReleaseJob()
        {
            _jobType = null;
            CloseWorkspace("centralwidget");
        }

        /// <summary>The Product component's vehicle status view (ProductUI.dll) in the status bar</summary>
        public void ShowVehicleStatus()
        {
            ShowInWorkspace("vehicleStatus", "Ixrano.Sdp.Product.UI.ShowVehicleStatus, ProductUI", "Show");
        }

        public void HideVehicleStatus()
        {
            CloseWorkspace("vehicleStatus");
        }

        public void ShowAbout()
        {
            AboutSDP3ToolWrapper about = new AboutSDP3ToolWrapper();
            about.AboutText = "MIROTO " + SDP3VersionNumber + " " + ReleaseType + " " + ReleaseName;
            MessageBox.Show(about.AboutText, "About MIROTO",
                            MessageBoxButton.OK, MessageBoxImage.Information);
            about.Dispose();
        }

        /// <summary>Asks whether to start the VCI configurator, which ends MIROTO</summary>
        public bool ShowStartVCIConfiguratorDialog()
        {
            return MessageBox.Show("MIROTO will close and the VCI configurator will start. Continue?", "MIROTO",
                                   MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        public void ShowStartVCIConfiguratorErrorDialog()
        {
            MessageBox.Show("The VCI configurator could not be started.", "MIROTO",
                            MessageBoxButton.OK, MessageBoxImage.Error);
        }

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
