/*
 * Code-behind for the main application window, implementing IView so the framework first hands it
 * an ApplicationModelWrapper (Initialize), then reports that the model is ready (ModelLoaded), and
 * finally that the view is closing (ViewClosing). Menu item clicks are forwarded to the shared
 * MenuEvents registry; the window attaches its own reactions there by item name, and it also
 * copies visibility, enabled and checked changes that components publish back onto its MenuItems.
 * Job, demo, time, hardware and fault notifications arrive through the EventBroker, and several
 * handlers re-post themselves to the dispatcher before they touch the status bar, start picture,
 * title or menus. The fields _vciConnectionType, lastVCIConnectedWasWireless and title, with the
 * DemoMode and SomeJobStarted properties, carry state between these handlers, so UpdateMenus,
 * UpdateTitle and UpdateStartPicture can rebuild the view from any event.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Ixrano.Sdp.AccessInternet;
using Ixrano.Sdp.ApplicationFramework;
using Ixrano.Sdp.Application.User;
using Ixrano.Sdp.Authorizer.AuthorizerUI;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.ExternalCommunicationServer.Enterprise;
using Ixrano.Sdp.Scomm.Hardware.Enterprise;
using Ixrano.Sdp.Scomm.SCOMMUI;
using Ixrano.Sdp.Scomm.SCOMMUI.Facade;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.UserFramework;
using System.Threading;
using System.ComponentModel;
using System.Windows.Threading;
using System.Linq;

#endregion

namespace Ixrano.Sdp.Application.UI
{
    /// <summary>
    /// Interaction logic for StartApplication.xaml
    /// </summary>
    public partial class StartApplication : Window, IView
    {
        //Constant definitions

        #region Constants

        private const string VCIConfiguratorApplicationPath = "VCIConfigurator.exe";

        #endregion Constants

        #region Fields
        /// <summary>
        /// Last link type reported by Hardware.VCIConnectionStatus. UpdateMenus reads it to decide
        /// which wireless connect or disconnect item to enable, and mainwindow_Load resets it to
        /// Unknown before hardware supervision starts.
        /// </summary>
        private VCIConnectionType _vciConnectionType = VCIConnectionType.Unknown;

        private readonly IUSSCOMM _scommUiManager = SCOMMUIManager.Instance;
        /// <summary>
        /// Base window title saved by ModelLoaded: the XAML title plus the version and, in
        /// Development mode, the developer suffix. The job start and end handlers copy it back into
        /// Title before UpdateTitle appends the release text, so that text and the job name added
        /// by Job_ShowJob do not pile up.
        /// </summary>
        private string title;
        private bool _someJobStarted = false;
        /// <summary>
        /// Remembers whether the last live link was wireless, so that when the status turns unknown
        /// the status bar shows the broken wireless image rather than the broken wired one.
        /// </summary>
        private bool lastVCIConnectedWasWireless;
        /// <summary>
        /// Written by InternetConnectionStatusChangedEvent on the raising thread and read by
        /// SetInternetImageSource on the image's dispatcher, so the field must be set before that
        /// call is made.
        /// </summary>
        private bool _hasInternetConnection;

        /// <summary>
        /// The Product component's Save SOPS view and emission DTC wrapper: they answer File -> Save
        /// SOPS and View -> Emission DTC while the main window is open.
        /// </summary>
        private Ixrano.Sdp.Product.UI.SopsUtility _sopsUtility;
        private Ixrano.Sdp.Product.User.ViewEmissionDTCModelWrapper _viewEmissionDTCModelWrapper;

        #endregion Fields

        #region DependencyPropertyes

        //Initiate depedency properties

        public static readonly DependencyProperty WrapperProperty =
            DependencyProperty.Register("Wrapper", typeof(ApplicationModelWrapper), typeof(StartApplication), new UIPropertyMetadata(null));

        // Using a DependencyProperty as the backing store for DemoMode. This enables animation, styling, binding, etc...
        private static DependencyProperty DemoModeProperty =
            DependencyProperty.Register("DemoMode", typeof(bool), typeof(StartApplication), new PropertyMetadata(false));

        // Using a DependencyProperty as the backing store for DemoFileName.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DemoFileNameProperty =
            DependencyProperty.Register("DemoFileName", typeof(string), typeof(StartApplication), new UIPropertyMetadata(string.Empty));


        // Using a DependencyProperty as the backing store for ConnectionInfoText.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ConnectionInfoTextProperty =
            DependencyProperty.Register("ConnectionInfoText", typeof(string), typeof(StartApplication), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Holds a relative resource path chosen by UpdateStartPicture; it starts as null until the
        /// first update.
        /// </summary>
        public static readonly DependencyProperty StartPictureProperty =
            DependencyProperty.Register("StartPicture", typeof(string), typeof(StartApplication), new PropertyMetadata(null));

        #endregion DependencyProperties

        #region Constructor

        /// <summary>
        /// The constructor reads the ExecutionMode application property, so that key must be set
        /// before the window is created; a missing key gives null and the ToString call then
        /// throws.
        /// </summary>
        public StartApplication()
        {
            //Set the Demo mode

            DemoMode = false;

            // InitializeComponent has to run before any named XAML element is used; DemoMode is a
            // dependency property of the window itself and can be set before it.
            InitializeComponent();

            var executionMode = System.Windows.Application.Current.Properties["ExecutionMode"].ToString();

            // Only the exact string Normal maximises the window; Development or any other mode
            // opens it in normal size.
            if (executionMode == "Normal")
            {
                WindowState = WindowState.Maximized;
            }
            else
            {
                WindowState = WindowState.Normal;
            }
        }

        #endregion Constructor

        #region IView

        /// <summary>
        /// First IView call. The wrapper must be an ApplicationModelWrapper: the as-cast otherwise
        /// leaves Wrapper null and the PropertyChanged subscription below throws. The status bar
        /// images are set before any hardware event can arrive, so the user sees a known state at
        /// once.
        /// </summary>
        public void Initialize(IModelWrapper wrapper)
        {
            Wrapper = wrapper as ApplicationModelWrapper;

            // Initial statusbar images
            vciImagePC.Source = Resources["PC"] as ImageSource;
            // Every link image starts in its pending variant; the hardware handlers later swap in
            // the connected or broken images.
            vciImageConnectionPCVCI.Source = Resources["ConnectionPCVCI_pending"] as ImageSource;
            vciImageVCI.Source = Resources["VCI_pending"] as ImageSource;
            vciImageConnectionVCIVehicle.Source = Resources["ConnectionVCIVehicle_pending"] as ImageSource;
            vciImageVehicle.Source = Resources["Vehicle_pending"] as ImageSource;
            lastVCIConnectedWasWireless = false;

            // Wrapper_PropertyChanged rebuilds the menus whenever IsAuthorized changes, so rights
            // that change after login take effect without reopening the window.
            Wrapper.PropertyChanged += Wrapper_PropertyChanged;
        }

        /// <summary>
        /// Second IView call, made once the model is ready. It wires the menu routing and the
        /// external subscriptions, picks the start picture, then builds the title. The order
        /// matters: the base title is saved after the version is added but before UpdateTitle
        /// appends the release text. Example: XAML title X, version 1.2, Development mode gives the
        /// field "X  -  1.2 (Developer Mode)", and Title then also gets the release suffix.
        /// </summary>
        public void ModelLoaded()
        {
            var executionMode = System.Windows.Application.Current.Properties["ExecutionMode"].ToString();

            SetupMenuEvents();
            SubscribeForExternalEvents();

            // Set initial startpicture
            UpdateStartPicture();

            Title = Title + "  -  " + Wrapper.SDP3VersionNumber;
            title = Title;

            // Unlike the constructor, only Development changes the result here; Normal and any
            // other mode leave the title as it is.
            if (executionMode == "Development")
            {
                title += " (Developer Mode)";
            }

            Title = title;

            // Update title with release info
            UpdateTitle();
        }

        /// <summary>
        /// Removes what ModelLoaded attached, in reverse order, so neither the menu items nor the
        /// external events keep calling into the closing window.
        /// </summary>
        public void ViewClosing()
        {
            UnsubscribeForExternalEvents();
            UnSetupMenuEvents();
        }

        #endregion IView

        #region Properties

        /// <summary>
        /// Private flag, true only while Job.Demo has delivered a non-empty file name. It selects
        /// the demo start picture and disables the snapshot and operational data items.
        /// </summary>
        private bool DemoMode
        {
            get { return (bool)GetValue(DemoModeProperty); }
            set { SetValue(DemoModeProperty, value); }
        }

        /// <summary>
        /// Tells if a job has been started.
        /// </summary>
        public bool SomeJobStarted
        {
            // Set by Job_JobStarted and cleared by Job_JobEnded; UpdateMenus reads it to keep the
            // demo menu disabled while a job runs.
            get { return _someJobStarted; }
            private set { _someJobStarted = value; }
        }
        
        /// <summary>
        /// DemoFileName - Property for demo mode
        /// </summary>
        public string DemoFileName
        {
            get { return (string)GetValue(DemoFileNameProperty); }
            set { SetValue(DemoFileNameProperty, value); }
        }
        
        /// <summary>
        /// Gets the wrapper.
        /// </summary>
        /// <value>The wrapper.</value>
        public ApplicationModelWrapper Wrapper
        {
            // Stored in a dependency property so XAML can bind to it; it stays null until
            // Initialize, which is why UpdateMenus returns early when it is null.
            get { return (ApplicationModelWrapper)GetValue(WrapperProperty); }
            set { SetValue(WrapperProperty, value); }
        }
        
        /// <summary>
        /// Gets connection info text.
        /// </summary>
        /// <value>The connection info text.</value>
        public string ConnectionInfoText
        {
            get { return (string)GetValue(ConnectionInfoTextProperty); }
            // Only showStatusbarInfoBubble writes it, with the text of the latest connection
            // message.
            private set { SetValue(ConnectionInfoTextProperty, value); }
        }

        public string StartPicture
        {
            get { return (string)GetValue(StartPictureProperty); }
            set { SetValue(StartPictureProperty, value); }
        }

        #endregion Properties

        #region Menu events

        /// <summary>
        /// Every item here forwards to the shared MenuEvents raisers instead of a local handler;
        /// the window's own reactions are attached by name to MenuEvents.MenuItems in
        /// SubscribeForExternalEvents, so other components can answer the same items too. An item
        /// added here needs the matching removal in UnSetupMenuEvents.
        /// </summary>
        private void SetupMenuEvents()
        {
            MainMenuFileExit.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuSettingsStartVCIConfigurator.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuHelpAbout.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuHelpFrasInfo.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuHelpUserManual.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuHelpReleaseNotes.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuHelpProblemInfo.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuViewSearchDialog.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuViewVCI.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuViewLicense.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuChangeSoftwareKey.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuFileSnapshot.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuFileDemoOpen.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuFileDemoEnd.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuFileEndJob.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuFileOpen.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuFilePrint.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuFileSave.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuViewSearchDTC.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuViewSearchDTCVehicle.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuImmo.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuLockEcu.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuLas.Click += MenuEvents.RaiseMenuItemClicked;
            MenuItemOperationalData.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuFileSaveSops.Click += MenuEvents.RaiseMenuItemClicked;
            // The DTC-in-hex item is a toggle, so its Checked and Unchecked events are forwarded
            // rather than Click.
            MainMenuViewDTCinHex.Checked += MenuEvents.RaiseMenuItemChecked;
            MainMenuViewDTCinHex.Unchecked += MenuEvents.RaiseMenuItemUnchecked;
            MainMenuViewConnectionInfo.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuViewEmissionDTC.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuSearchCompleteCode.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuConnectToWirelessVCI.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuDisconnectFromWirelessVCI.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuLocateVCI.Click += MenuEvents.RaiseMenuItemClicked;
            MainMenuInstallLicense.Click += MenuEvents.RaiseMenuItemClicked;
        }

        /// <summary>
        /// Mirror of SetupMenuEvents: each item attached there is detached here, including both
        /// toggle events of the DTC-in-hex item.
        /// </summary>
        private void UnSetupMenuEvents()
        {
            MainMenuFileExit.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuSettingsStartVCIConfigurator.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuHelpAbout.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuHelpFrasInfo.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuHelpUserManual.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuHelpReleaseNotes.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuHelpProblemInfo.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuViewSearchDialog.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuViewVCI.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuViewLicense.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuChangeSoftwareKey.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuFileSnapshot.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuFileDemoOpen.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuFileDemoEnd.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuFileEndJob.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuFileOpen.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuFilePrint.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuFileSave.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuViewSearchDTC.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuViewSearchDTCVehicle.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuImmo.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuLockEcu.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuLas.Click -= MenuEvents.RaiseMenuItemClicked;
            MenuItemOperationalData.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuFileSaveSops.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuViewConnectionInfo.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuViewDTCinHex.Checked -= MenuEvents.RaiseMenuItemChecked;
            MainMenuViewDTCinHex.Unchecked -= MenuEvents.RaiseMenuItemUnchecked;
            MainMenuViewEmissionDTC.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuSearchCompleteCode.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuConnectToWirelessVCI.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuDisconnectFromWirelessVCI.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuLocateVCI.Click -= MenuEvents.RaiseMenuItemClicked;
            MainMenuInstallLicense.Click -= MenuEvents.RaiseMenuItemClicked;
        }

        #endregion Menu events

        #region External events

        /// <summary>
        /// Attaches the main window's own menu handlers, the broadcasts of menu state made by the
        /// components, and the job, demo, time, hardware and fault events. UnsubscribeForExternalEvents
        /// removes the same handlers.
        /// </summary>
        private void SubscribeForExternalEvents()
        {
            // The Search and ECU components attach their own handlers to the shared menu registry
            // here, so their menu items answer while this window is open.
            Ixrano.Sdp.Search.User.SearchModelWrapper.Instance().RegisterMenuEvents();
            Ixrano.Sdp.ECU.UI.EcuPresenter.SubscribeForMenuEvents();
            // New instances are made on each call and UnsubscribeForExternalEvents calls
            // ViewClosing on both, so the two methods must be called as a pair and in that order.
            _sopsUtility = new Ixrano.Sdp.Product.UI.SopsUtility();
            _sopsUtility.Initialize(new Ixrano.Sdp.Product.User.SopsUtilityModelWrapper());
            _viewEmissionDTCModelWrapper = new Ixrano.Sdp.Product.User.ViewEmissionDTCModelWrapper();
            // Entries are looked up by the XAML item name, so each string must match a name used
            // in SetupMenuEvents.
            MenuEvents.MenuItems["MainMenuFileExit"].Clicked += MainMenu_Exit;
            MenuEvents.MenuItems["MainMenuSettingsStartVCIConfigurator"].Clicked += MainMenu_StartVCIConfigurator;
            MenuEvents.MenuItems["MainMenuViewEmissionDTC"].Clicked += MainMenu_ViewEmissionDTC;
            MenuEvents.MenuItems["MainMenuHelpAbout"].Clicked += MainMenu_HelpAbout;
            MenuEvents.MenuItems["MainMenuHelpFrasInfo"].Clicked += MainMenu_FrasInfo;
            MenuEvents.MenuItems["MainMenuHelpUserManual"].Clicked += MainMenu_HelpUserManual;
            MenuEvents.MenuItems["MainMenuHelpReleaseNotes"].Clicked += MainMenu_HelpReleaseNotes;
            MenuEvents.MenuItems["MainMenuHelpProblemInfo"].Clicked += MainMenu_HelpProblemInfo;
            MenuEvents.MenuItems["MainMenuSearchCompleteCode"].Clicked += MainMenu_HelpSupportedCompleteNumbers;

            // These three events carry state changes that components request for menu items; the
            // handlers further down find the MenuItem by name and apply the change.
            MenuEvents.MenuItemVisibilityChanged += MenuItemVisibilityChanged;
            MenuEvents.MenuItemIsEnabledChanged += MenuItemIsEnabledChanged;
            MenuEvents.MenuItemIsCheckedChanged += MenuItemIsCheckedChanged;

            // EventBroker events are fetched by name and payload type; the name and generic
            // argument must match those used when the event is raised and those in
            // UnsubscribeForExternalEvents.
            EventBroker.EventManager.Event<GenericEventArgs<string>>("Job.ShowJob").Activated += Job_ShowJob;
            EventBroker.EventManager.Event<GenericEventArgs<string>>("Job.JobTypeStarted").Activated += Job_JobStarted;
            EventBroker.EventManager.Event<EventArgs>("Job.JobTypeEnded").Activated += Job_JobEnded;
            EventBroker.EventManager.Event<GenericEventArgs<string>>("Job.Demo").Activated += Demo_Changed;
            EventBroker.EventManager.Event<GenericEventArgs<List<string>>>("Product.Time").Activated += Time_Changed;
            EventBroker.EventManager.Event<GenericEventArgs<VCIConnectionStatus>>("Hardware.VCIConnectionStatus").Activated += VCIConnectionStatus_Changed;
            EventBroker.EventManager.Event<GenericEventArgs<bool>>("Hardware.VehicleConnectionStatus").Activated += VehicleConnectionStatus_Changed;
            EventBroker.EventManager.Event<GenericEventArgs<int>>("Hardware.WirelessSignalQuality").Activated += WirelessSignalQuality_Changed;
            EventBroker.EventManager.Event<GenericEventArgs<ConnectionInfo>>("Hardware.ConnectionInfo").Activated += ConnectionInfo_Changed;
            EventBroker.EventManager.Event<GenericEventArgs<bool>>("ECU.DTCPresent").Activated += EnableDisableOperationalDataMenuItem;
        }

        private void UnsubscribeForExternalEvents()
        {
            // Requires SubscribeForExternalEvents to have run first, since _sopsUtility and
            // _viewEmissionDTCModelWrapper are created there.
            Ixrano.Sdp.Search.User.SearchModelWrapper.Instance().UnregisterMenuEvents();
            _sopsUtility.ViewClosing();
            _viewEmissionDTCModelWrapper.ViewClosing();
            MenuEvents.MenuItems["MainMenuFileExit"].Clicked -= MainMenu_Exit;
            MenuEvents.MenuItems["MainMenuSettingsStartVCIConfigurator"].Clicked -= MainMenu_StartVCIConfigurator;
            MenuEvents.MenuItems["MainMenuViewEmissionDTC"].Clicked -= MainMenu_ViewEmissionDTC;
            MenuEvents.MenuItems["MainMenuHelpAbout"].Clicked -= MainMenu_HelpAbout;
            MenuEvents.MenuItems["MainMenuHelpFrasInfo"].Clicked -= MainMenu_FrasInfo;
            MenuEvents.MenuItems["MainMenuHelpUserManual"].Clicked -= MainMenu_HelpUserManual;
            MenuEvents.MenuItems["MainMenuHelpReleaseNotes"].Clicked -= MainMenu_HelpReleaseNotes;
            MenuEvents.MenuItems["MainMenuHelpProblemInfo"].Clicked -= MainMenu_HelpProblemInfo;
            MenuEvents.MenuItems["MainMenuSearchCompleteCode"].Clicked -= MainMenu_HelpSupportedCompleteNumbers;

            MenuEvents.MenuItemVisibilityChanged -= MenuItemVisibilityChanged;
            MenuEvents.MenuItemIsEnabledChanged -= MenuItemIsEnabledChanged;
            MenuEvents.MenuItemIsCheckedChanged -= MenuItemIsCheckedChanged;

            EventBroker.EventManager.Event<GenericEventArgs<string>>("Job.ShowJob").Activated -= Job_ShowJob;
            EventBroker.EventManager.Event<GenericEventArgs<string>>("Job.JobTypeStarted").Activated -= Job_JobStarted;
            EventBroker.EventManager.Event<EventArgs>("Job.JobTypeEnded").Activated -= Job_JobEnded;
            EventBroker.EventManager.Event<GenericEventArgs<string>>("Job.Demo").Activated -= Demo_Changed;
            EventBroker.EventManager.Event<GenericEventArgs<List<string>>>("Product.Time").Activated -= Time_Changed;
            EventBroker.EventManager.Event<GenericEventArgs<VCIConnectionStatus>>("Hardware.VCIConnectionStatus").Activated -= VCIConnectionStatus_Changed;
            EventBroker.EventManager.Event<GenericEventArgs<bool>>("Hardware.VehicleConnectionStatus").Activated -= VehicleConnectionStatus_Changed;
            EventBroker.EventManager.Event<GenericEventArgs<int>>("Hardware.WirelessSignalQuality").Activated -= WirelessSignalQuality_Changed;
            EventBroker.EventManager.Event<GenericEventArgs<ConnectionInfo>>("Hardware.ConnectionInfo").Activated -= ConnectionInfo_Changed;
            EventBroker.EventManager.Event<GenericEventArgs<bool>>("ECU.DTCPresent").Activated -= EnableDisableOperationalDataMenuItem;
        }

        #endregion External events

        #region Event handler methods
        #region Demo mode
        /// <summary>
        /// A null or empty string ends demo mode; any other value is taken as the demo file name.
        /// Example: "demo.xml" sets DemoMode true and DemoFileName to "demo.xml", enables File
        /// -&gt; End demo, switches to the demo start picture and, through UpdateMenus, disables
        /// Snapshot; an empty string reverses each of these.
        /// </summary>
        private void Demo_Changed(Object sender, GenericEventArgs<string> e)
        {
            //HandleEvent of demo mode
            var value = e.Value;

            // Set demo mode
            DemoMode = value != null && value.Length > 0;

            if (DemoMode)
            {
                DemoFileName = value;
            }
            else
            {
                DemoFileName = "";

            }

            //Update File - Menu
            MainMenuFileDemoEnd.IsEnabled = DemoMode;

            //Update start image
            UpdateStartPicture();

            //Updata Main Manu
            UpdateMenus();
        }
        #endregion Demo mode


        #region Time

        /// <summary>
        /// Single-string callback used by Time_Changed to pass a value to the dispatcher.
        /// </summary>
        public delegate void StringDelegate(string s);
        /// <summary>
        /// The payload is a list whose first entry is the kind of time and whose second is the text
        /// to show; a list with fewer than two entries throws. Only VehicleTime selects the
        /// vehicle-time tooltip; any other kind gets the engine-time one.
        /// </summary>
        private void Time_Changed(Object sender, GenericEventArgs<List<string>> e)
        {
            //HandleEvent of Time updates
            string time;
            string timeWhat;
            string timeType = e.Value[0];
            string timeInformationText = e.Value[1];
            time = timeInformationText;
            if (timeType == "VehicleTime")
            {
                timeWhat = Resources["StatusBarItemVehicleTime"] as string;
            }
            else
            {
                timeWhat = Resources["StatusBarItemEngineTime"] as string;
            }

            // If the calling thread does not own the label, both writes go through
            // Dispatcher.Invoke, which blocks the caller until the UI thread has applied them.
            if (vehicleTime.CheckAccess())
            {
                vehicleTime.Content = time;
                vehicleTime.ToolTip = timeWhat;
            }
            else
            {
                Dispatcher.Invoke(new StringDelegate(s => { vehicleTime.Content = s; }), time);
                Dispatcher.Invoke(new StringDelegate(s => { vehicleTime.ToolTip = s; }), timeWhat);
            }
        }

        #endregion Time

        #region VCI connection status
        /// <summary>
        /// When called off the UI thread it re-posts itself at Background priority and returns, so
        /// the rest always runs on the UI thread. It stores the link type for UpdateMenus, swaps
        /// the link image, and enables Locate VCI only for a known wired or wireless link.
        /// </summary>
        private void VCIConnectionStatus_Changed(Object sender, GenericEventArgs<VCIConnectionStatus> e)
        {
            if (!System.Windows.Application.Current.CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() => VCIConnectionStatus_Changed(sender, e)));
                return;
            }

            // Stored before the switch so that the next UpdateMenus call, for example at job start
            // or end, sets the wireless connect and disconnect items to match this link.
            _vciConnectionType = e.Value.ConnectionType;

            switch (e.Value.ConnectionType)
            {
                case VCIConnectionType.Wired:
                    updateStatusbarVCIConnectionStatus(false);
                    MenuEvents.MenuItems["MainMenuLocateVCI"].IsEnabled = true;
                    break;
                case VCIConnectionType.Wireless:
                    updateStatusbarVCIConnectionStatus(true);
                    MenuEvents.MenuItems["MainMenuLocateVCI"].IsEnabled = true;
                    break;
                case VCIConnectionType.Unknown:
                    updateStatusbarVCIConnectionStatus(null);
                    MenuEvents.MenuItems["MainMenuLocateVCI"].IsEnabled = false;
                    break;
            }

            // An empty name clears the tooltip instead of showing a blank one.
            if (string.IsNullOrEmpty(e.Value.VCIName))
                vciImageVCI.ToolTip = null;
            else
                vciImageVCI.ToolTip = e.Value.VCIName;
        }

        /// <summary>
        /// Forwards to the vehicle-link update, which marshals to the UI thread itself.
        /// </summary>
        private void VehicleConnectionStatus_Changed(Object sender, GenericEventArgs<bool> e)
        {
            updateStatusbarVehicleConnectionStatus(e.Value);
        }

        /// <summary>
        /// Uses the int overload; a quality outside 1 to 4 throws there.
        /// </summary>
        private void WirelessSignalQuality_Changed(Object sender, GenericEventArgs<int> e)
        {
            updateStatusbarVCIConnectionStatus(e.Value);
        }
        #endregion VCI connection status
        #region Statusbar

        #region Statusbar information bubble
        /// <summary>
        /// Maps each message kind to a resource text and a warning flag: lost communication,
        /// identification timeout, low channel quality and a different VCI are warnings, the two
        /// recoveries are informational. Unknown values are only logged, and like the other
        /// hardware handlers it re-posts itself to the UI thread first.
        /// </summary>
        private void ConnectionInfo_Changed(Object sender, GenericEventArgs<ConnectionInfo> e)
        {
            if (!System.Windows.Application.Current.CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() => ConnectionInfo_Changed(sender, e)));
                return;
            }

            try
            {
                switch (e.Value)
                {
                    case ConnectionInfo.CommunicationLost:
                        showStatusbarInfoBubble((string)Resources["ConnectionMessageLostConnection"], true);
                        break;
                    case ConnectionInfo.VCIConnectionRecovered:
                        showStatusbarInfoBubble((string)Resources["ConnectionMessageVCIConnectionRecovered"], false);
                        break;
                    case ConnectionInfo.IdentificationTimeOut:
                        showStatusbarInfoBubble((string)Resources["ConnectionMessageProblemCommunicatingWithVehicle"], true);
                        break;
                    case ConnectionInfo.VehicleConnectionRecovered:
                        showStatusbarInfoBubble((string)Resources["ConnectionMessageVehicleConnectionRecovered"], false);
                        break;
                    case ConnectionInfo.LowChannelQuality:
                        showStatusbarInfoBubble((string)Resources["ConnectionMessageLowChannelQuality"], true);
                        break;
                    case ConnectionInfo.DifferentVciIdentified:
                        showStatusbarInfoBubble((string)Resources["ConnectionMessageDifferentVCIIdentified"], true);
                        break;
                    default:
                        Log.WriteErrorLogEvent("Unknown ConnectionInfo enum value: '" + e.Value + "'. Ignoring.");
                        break;
                }
            }
            catch (NullReferenceException ex)
            {
                // Only NullReferenceException is caught and logged here; any other exception from
                // showing the bubble goes on to the dispatcher.
                Log.WriteErrorLogEvent("Could not fetch value from resources. Message: " + ex.Message);
            }
        }


        /// <summary>
        /// true means a live wireless link, false a live wired one, null an unknown status.
        /// Example: true then null keeps lastVCIConnectedWasWireless true, so the image becomes
        /// ConnectionPCVCI_wlan_0; false then null gives ConnectionPCVCI_wire_0. Every path also
        /// replaces the pending VCI image with the plain one.
        /// </summary>
        private void updateStatusbarVCIConnectionStatus(bool? wireless)
        {
            if (!System.Windows.Application.Current.CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() => updateStatusbarVCIConnectionStatus(wireless)));
                return;
            }

            string resourceStr;

            // Null means unknown status. Check wireless first since true/false also can be interpreted as true/false.
            if (wireless == true)
            {
                // A new wireless link shows level 2 until a WirelessSignalQuality event passes a
                // measured level to the int overload.
                resourceStr = "ConnectionPCVCI_wlan_2";
                lastVCIConnectedWasWireless = true;
            }
            else if (wireless == false)
            {
                resourceStr = "ConnectionPCVCI_wire_1";
                lastVCIConnectedWasWireless = false;
            }
            else
            {
                resourceStr = lastVCIConnectedWasWireless ? "ConnectionPCVCI_wlan_0" : "ConnectionPCVCI_wire_0";
            }

            vciImageConnectionPCVCI.Source = Resources[resourceStr] as ImageSource;
            vciImageVCI.Source = Resources["VCI"] as ImageSource;
        }

        /// <summary>
        /// Accepts levels 1 to 4 and builds the resource key from the number, so 3 gives
        /// ConnectionPCVCI_wlan_3. Level 0 is rejected here; the broken wireless image comes only
        /// from the bool overload with null. It also marks the link as wireless for that case.
        /// </summary>
        private void updateStatusbarVCIConnectionStatus(int wirelessSignalStrength)
        {
            if (!System.Windows.Application.Current.CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() => updateStatusbarVCIConnectionStatus(wirelessSignalStrength)));
                return;
            }

            if ((wirelessSignalStrength < 1) || (wirelessSignalStrength > 4))
            {
                throw new ArgumentOutOfRangeException("Value must be 1-4");
            }

            vciImageConnectionPCVCI.Source = Resources["ConnectionPCVCI_wlan_" + Convert.ToString(wirelessSignalStrength)] as ImageSource;

            lastVCIConnectedWasWireless = true;
        }

        /// <summary>
        /// Its one caller is ConnectionInfo_Changed after marshalling, so it runs on the UI thread.
        /// The message goes to ConnectionInfoText and the connection info window, and the icon is
        /// set before the bubble is triggered so the bubble shows the matching icon.
        /// </summary>
        private void showStatusbarInfoBubble(string connectionInfoStr, bool isWarning)
        {

            ConnectionInfoText = connectionInfoStr;
            // View -> Connection info shows the last message until the job ends
            Ixrano.Sdp.Product.UI.ConnectionInfo.CreateInstance().UpdateTextInfo(new FlowDocument(new Paragraph(new Run(connectionInfoStr))));

            messageBubbleImage.Source = isWarning ? Resources["Warning"] as ImageSource : Resources["Info"] as ImageSource;
            infoBubble.TriggerNewMessageEvent();
        }

        #endregion Statusbar information bubble

        #region Statusbar connection information image(s)

        /// <summary>
        /// true shows the connected VCI-to-vehicle link and false the broken one; either way the
        /// pending vehicle image becomes the plain vehicle image.
        /// </summary>
        private void updateStatusbarVehicleConnectionStatus(bool connection)
        {
            if (!System.Windows.Application.Current.CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() => updateStatusbarVehicleConnectionStatus(connection)));
                return;
            }

            string resourceStr = connection ? "ConnectionVCIVehicle_1" : "ConnectionVCIVehicle_0";

            vciImageConnectionVCIVehicle.Source = Resources[resourceStr] as ImageSource;
            vciImageVehicle.Source = Resources["Vehicle"] as ImageSource;
        }

        /// <summary>
        /// Parameterless callback used to run SetInternetImageSource on the image's dispatcher.
        /// </summary>
        private delegate void InternetConnectionDelegate();

        /// <summary>
        /// Attached in mainwindow_Load and detached in mainwindow_Closed. The flag is stored first,
        /// then the image update runs synchronously on the image's dispatcher, either through
        /// Invoke or directly when this thread already owns the image.
        /// </summary>
        private void InternetConnectionStatusChangedEvent(object sender, InternetConnectionEventArgs arg)
        {
            _hasInternetConnection = arg.NewValue;
            if (!internetImage.Dispatcher.CheckAccess())
                internetImage.Dispatcher.Invoke(DispatcherPriority.Normal, (Delegate)new InternetConnectionDelegate(SetInternetImageSource));
            else
                SetInternetImageSource();
        }

        /// <summary>
        /// Reads _hasInternetConnection, so it must run after InternetConnectionStatusChangedEvent
        /// has stored the new value.
        /// </summary>
        private void SetInternetImageSource()
        {
            ImageSource image;
            if (_hasInternetConnection)
                image = Resources["Online"] as ImageSource;
            else
                image = Resources["Offline"] as ImageSource;

            internetImage.Source = image;
        }

        #endregion Statusbar connection information image(s)

        #endregion Statusbar

        #endregion Event handler methods

        #region Application Revert

        #region File
        /// <summary>
        /// Close raises the Closing event, so mainwindow_Closing can still let the wrapper cancel
        /// the exit.
        /// </summary>
        private void MainMenu_Exit(Object sender, EventArgs e)
        {
            Close();
        }

        #endregion File

        #region Settings

        /// <summary>
        /// Handler for start wireless VCI configurator
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainMenu_StartVCIConfigurator(Object sender, EventArgs e)
        {
            // Only if the user confirms the dialog is the configurator started, with this process
            // id as its only argument, and the application shut down. Shutdown comes after
            // Process.Start, so a failed start raises Win32Exception before it and the application
            // keeps running and shows the error dialog.
            if (Wrapper.ShowStartVCIConfiguratorDialog())
            {
                try
                {
                    Process.Start(VCIConfiguratorApplicationPath, Process.GetCurrentProcess().Id.ToString());

                    //Ends the application
                    System.Windows.Application.Current.Shutdown();
                }
                catch (Win32Exception)
                {
                    // An exception will be thrown if the user
                    // cancels the UAC dialog.
                    Wrapper.ShowStartVCIConfiguratorErrorDialog();
                }

            }
        }

        #endregion Settings

        #region Job

        /// <summary>
        /// Initiates the ShowJob method on event ShowJob.
        /// </summary>
        /// <param name="sender">Standard EventHandler sender</param>
        /// <param name="e">Standard eventArgs e</param>
        private void Job_ShowJob(Object sender, GenericEventArgs<string> e)
        {
            // The previous cursor is restored in finally, so the busy cursor is reset even when
            // showing the job throws. The job name is announced as Job.JobType after the wrapper
            // has shown the job.
            var previousCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.AppStarting;
            try
            {
                Wrapper.ShowJob(e.Value);
                EventBroker.EventManager.Invoke("Job.JobType", this, new GenericEventArgs<string>(e.Value));
                Wrapper.ShowVehicleStatus();
                vehicleStatus.Visibility = Visibility.Visible;
                // The main window's Tag is read as the job title and appended to its Title;
                // Job_JobEnded later resets Title from the saved base, which removes this suffix.
                string title = System.Windows.Application.Current.MainWindow.Tag as string;
                System.Windows.Application.Current.MainWindow.Title += "  -  " + title;
            }
            finally
            {
                Mouse.OverrideCursor = previousCursor;
            }
          
        }

        /// <summary>
        /// Connect is offered only when no VCI link is known, disconnect only for a wireless link,
        /// and a wired link disables both. UpdateMenus calls it only for an authorized user; other
        /// values fall to the empty default and change nothing.
        /// </summary>
        private void ChangeWirelessMenuItemsStatus(VCIConnectionType vciConnType)
        {
            switch (vciConnType)
            {
                case VCIConnectionType.Wired:
                    MenuEvents.MenuItems["MainMenuConnectToWirelessVCI"].IsEnabled = false;
                    MenuEvents.MenuItems["MainMenuDisconnectFromWirelessVCI"].IsEnabled = false;
                    break;
                case VCIConnectionType.Wireless:
                    MenuEvents.MenuItems["MainMenuConnectToWirelessVCI"].IsEnabled = false;
                    MenuEvents.MenuItems["MainMenuDisconnectFromWirelessVCI"].IsEnabled = true;
                    break;
                case VCIConnectionType.Unknown:
                    MenuEvents.MenuItems["MainMenuConnectToWirelessVCI"].IsEnabled = true;
                    MenuEvents.MenuItems["MainMenuDisconnectFromWirelessVCI"].IsEnabled = false;
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Shows the dashboard on event JobEnded.
        /// </summary>
        /// <param name="sender">Standard EventHandler sender</param>
        /// <param name="e">Standard eventArgs e</param>
        private void Job_JobEnded(Object sender, EventArgs e)
        {
            
            //Job is ended
            SomeJobStarted = false;

            //Show dashboard
            centralwidget.Visibility = Visibility.Hidden;
            // Swaps back from the job view to the job type list and clears the vehicle status and
            // the time left from the job; the time label is cleared directly, so this handler must
            // run on the UI thread.
            showAllJobTypes.Visibility = Visibility.Visible;
            Wrapper.HideVehicleStatus();
            vehicleStatus.Visibility = Visibility.Hidden;
            vehicleTime.Content = "";
            vehicleTime.ToolTip = "";

            // The job is released before picture, title and menus are rebuilt; SomeJobStarted is
            // already false, so UpdateMenus can enable the demo menu again.
            Wrapper.ReleaseJob();

            //Reset start image
            UpdateStartPicture();

            // Reset title
            Title = title;

            // Update title with release info
            UpdateTitle();

            //Update main menu
            UpdateMenus();

            //Start separate thread for closing unused windows after job. We need to release control back into the mainthread again to paint the screen.
            Thread jobClosingThread = new Thread(new ThreadStart(JobClosingThread)) { Name = "JobClosingThread" };
            // The thread only posts JobClosingWindowsThreadInvoked back to the dispatcher, which
            // closes every other window; it waits there until the UI thread is free after this
            // handler returns.
            jobClosingThread.Start();
            

            // Collect garbage
            GC.Collect();
        }


       

        /// <summary>
        /// Hides the dashboard on event JobStarted.
        /// </summary>
        /// <param name="sender">Standard EventHandler sender</param>
        /// <param name="e">Standard eventArgs e</param>
        private void Job_JobStarted(Object sender, EventArgs e)
        {
            //Job is started
            SomeJobStarted = true;
            // View -> Connection info answers during the job; the window lets go at its end
            Ixrano.Sdp.Product.UI.ConnectionInfo.CreateInstance();

            // Both wireless items are disabled as the job begins; the UpdateMenus call below sets
            // them again from _vciConnectionType when the user is authorized.
            MenuEvents.MenuItems["MainMenuConnectToWirelessVCI"].IsEnabled = false;
            MenuEvents.MenuItems["MainMenuDisconnectFromWirelessVCI"].IsEnabled = false;

            //If job is selected hide dashboard
            centralwidget.Visibility = Visibility.Visible;
            // Opposite of Job_JobEnded: the central job area is shown and the job type list
            // hidden.
            showAllJobTypes.Visibility = Visibility.Hidden;

            // The same rebuild sequence as at job end follows, so picture, title and menus start
            // from the base state for the new job.
            Wrapper.ReleaseJob();

            //Reset start image
            UpdateStartPicture();

            // Reset title
            Title = title;

            // Update title with release info
            UpdateTitle();

            //Update main menu
            UpdateMenus();
        }

        #endregion Job

        #region View

        private void MainMenu_ViewEmissionDTC(Object sender, EventArgs e)
        {
        }

        #endregion

        #region Help

        private void MainMenu_HelpAbout(Object sender, EventArgs e)
        {
            Wrapper.ShowAbout();
        }

        private void MainMenu_FrasInfo(Object sender, EventArgs e)
        {
            // Each help item opens a PDF through OpenDocument; the boolean it returns is not
            // checked by these handlers.
            OpenDocument("errorReportingManual.pdf");
        }

        private void MainMenu_HelpUserManual(Object sender, EventArgs e)
        {
            OpenDocument("usermanual.pdf");
        }

        private void MainMenu_HelpReleaseNotes(Object sender, EventArgs e)
        {
            OpenDocument("releasenotes.pdf");
        }

        private void MainMenu_HelpSupportedCompleteNumbers(Object sender, EventArgs e)
        {
            OpenDocument("supportedCompleteNumbers.pdf");
        }

        private void MainMenu_HelpProblemInfo(Object sender, EventArgs e)
        {
            OpenDocument("probleminfo.pdf");
        }

        private void MainMenu_HelpCampaignInfo(Object sender, EventArgs e)
        {
            OpenDocument("campaigninfo.pdf");
        }

        /// <summary>
        /// Looks first in a folder named after the current UI culture and falls back to the common
        /// folder when that file is absent; the common path is not checked before starting.
        /// Example: culture sv-SE and usermanual.pdf try the sv-SE folder first. Paths are relative
        /// to the working directory, Process.Start opens the file with its associated program, and
        /// any exception yields false.
        /// </summary>
        public static bool OpenDocument(String fileReference)
        {
            try
            {
                var ci = Thread.CurrentThread.CurrentUICulture;
                var path = String.Format(@".\Application\media\{0}\{1}", ci.Name, fileReference);
                var fi = new FileInfo(path);

                if (!fi.Exists)
                {
                    path = String.Format(@".\Application\media\common\{0}", fileReference);
                }

                Process.Start(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds enablement from the wrapper's authorization and key mode, DemoMode,
        /// SomeJobStarted and _vciConnectionType, and does nothing before Initialize has set a
        /// wrapper. Example: authorized, no job, demo on gives Demo, VCI and License enabled and
        /// Snapshot disabled; Change software key and Install license need both software key mode
        /// and authorization.
        /// </summary>
        private void UpdateMenus()
        {

            // Security check
            if (Wrapper == null) { return; }

            MenuEvents.MenuItems["MainMenuFileDemo"].IsEnabled =
                Wrapper.IsAuthorized && !SomeJobStarted;

            MenuEvents.MenuItems["MainMenuViewVCI"].IsEnabled =
                Wrapper.IsAuthorized;

            MenuEvents.MenuItems["MainMenuViewLicense"].IsEnabled =
                Wrapper.IsAuthorized;

            MenuEvents.MenuItems["MainMenuFileSnapshot"].IsEnabled =
                Wrapper.IsAuthorized && !DemoMode;

            MenuEvents.MenuItems["MainMenuChangeSoftwareKey"].IsEnabled =
                Wrapper.IsSDP3InSWKeyMode && Wrapper.IsAuthorized;

            MenuEvents.MenuItems["MainMenuInstallLicense"].IsEnabled =
                Wrapper.IsSDP3InSWKeyMode && Wrapper.IsAuthorized;

            // Unauthorized users get both wireless items disabled whatever the link type.
            if (Wrapper.IsAuthorized)
            {
                ChangeWirelessMenuItemsStatus(_vciConnectionType);
            }
            else
            {
                MenuEvents.MenuItems["MainMenuConnectToWirelessVCI"].IsEnabled = false;
                MenuEvents.MenuItems["MainMenuDisconnectFromWirelessVCI"].IsEnabled = false;
            }

        }

        #region Application Startup

        //Initiate the connection to the VCI

        //Show statusbars
        private void mainwindow_Load(Object sender, RoutedEventArgs e)
        {
            // Loaded handler: resets the link type, shows the authentication status, prepares
            // menus, then starts the wrapper, VCI supervision, internet monitoring and the BICT
            // link. Any exception is handed to a BackgroundWorker whose completion handler
            // rethrows it; since the worker is started on the UI thread, the exception is raised
            // later on the dispatcher, outside this handler.
            try
            {
                _vciConnectionType = VCIConnectionType.Unknown;
                //Update statusbar
                AuthorizerUserManager manager = AuthorizerUserManager.Instance;
                _contentControlAuthenticationStatus.Content = manager.GetAuthenticationStatusViewModel();

                // Set initial startpicture
                UpdateStartPicture();

                if (Wrapper != null)
                {
                    //Update main menu
                    UpdateMenus();

                    // Displays/ hides VCI connection related menu items according to the configuration
                    this.EnableOrDisableVCIConnectionMenuItem();

                    Wrapper.PropertyChanged += Wrapper_PropertyChanged;
                }

                Wrapper.StartUp();

                // VCI supervision is started only when the communication layer reports that it is
                // initialized.
                if (Scomm.Enterprise.Manager.Instance.ScommProductHandler.IsScommInitialized)
                {
                    HwManager.Instance.GetVCISupervisor().StartVCISupervision();
                }

                // Monitors if we have Internet connection or not
                CheckInternet.Instance.InternetConnectionStatusChangedEvent += InternetConnectionStatusChangedEvent;

                // Initial communication with BICT for receipt of external events
                this.StartBictComunication();                

            }
            catch (Exception ex)
            {
                var exceptionWorker = new BackgroundWorker();
                // DoWork only passes the exception through as its result; no other work is done on
                // the pool thread.
                exceptionWorker.DoWork += (exceptionWorkerSender, runWorkerCompletedEventArgs) =>
                    runWorkerCompletedEventArgs.Result = runWorkerCompletedEventArgs.Argument;
                exceptionWorker.RunWorkerCompleted += (exceptionWorkerSender,
                                                        runWorkerCompletedEventArgs) =>
                {
                    throw (Exception)runWorkerCompletedEventArgs.Result;
                };
                exceptionWorker.RunWorkerAsync(ex);
            }
        }

        /// <summary>
        /// Displays/ hides VCI connection related menu items according to the configuration
        /// </summary>
        private void EnableOrDisableVCIConnectionMenuItem()
        {
            Properties config = PropertiesHandler.CurrentSdp3ApplicationConfig;
            string showMenu = config.Setting("WirelessVCIConnectEnabled");
            // Only the setting WirelessVCIConnectEnabled equal to true, in any letter case, shows
            // and enables the Connection menu and the configurator item; a missing setting or any
            // other value collapses both so they take no space.
            if (showMenu != null && showMenu.ToLower().Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase))
            {
                this.MainMenuConnection.IsEnabled = true;
                this.MainMenuConnection.Visibility = Visibility.Visible;
                this.MainMenuSettingsStartVCIConfigurator.IsEnabled = true;
                this.MainMenuSettingsStartVCIConfigurator.Visibility = Visibility.Visible;
            }
            else
            {
                this.MainMenuConnection.IsEnabled = false;
                this.MainMenuConnection.Visibility = Visibility.Collapsed;
                this.MainMenuSettingsStartVCIConfigurator.IsEnabled = false;
                this.MainMenuSettingsStartVCIConfigurator.Visibility = Visibility.Collapsed;
            }
        }

        // Setup communication with BICT for receipt of external events
        private void StartBictComunication()
        {
            // A failure to open the BICT link, or an exception while opening it, is only logged at
            // info level, so startup carries on without it.
            try
            {
                BictCommunication bictCommunication = Manager.CreateBictCommunication();
                bool communicationOpened = bictCommunication.InitializeCommunication();
                if (communicationOpened)
                {
                    Log.WriteInfoLogEvent("Bict communication started");
                }
                else
                {
                    Log.WriteInfoLogEvent("Failed to start Bict communication");
                }
            }
            catch(Exception e)
            {
                Log.WriteInfoLogEvent("Failed to start Bict communication" + e.Message);
            }
           
        }

        private void Wrapper_PropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsAuthorized changes matter here; any other wrapper property change is ignored.
            if (e.PropertyName == "IsAuthorized")
            {
                UpdateMenus();
            }
        }
        #endregion Application Startup


        #region Application close/ending

        /// <summary>
        /// A method that creates a thread, for JobClosingThread
        /// </summary>
        private void JobClosingThread()
        {
            // Invoke blocks this worker thread until the UI thread has run the callback at Normal
            // priority, which happens only after the job-end handler has returned.
            Dispatcher.Invoke(DispatcherPriority.Normal, new DispatcherOperationCallback(JobClosingWindowsThreadInvoked), null);
        }

        /// <summary>
        /// A method for closing the windows open once a jou is closed down
        /// </summary>
        /// <param name="o">a DispatcherOperationCallback object</param>
        /// <returns>returns a object or null</returns>
        private object JobClosingWindowsThreadInvoked(object o)
        {
            // Close all windows expect the current.
            foreach (Window window in System.Windows.Application.Current.Windows.Cast<Window>().Where(window => window != this))
                window.Close();

            // Every window other than this one is closed, including those left open by the job;
            // the null return only satisfies the DispatcherOperationCallback signature.
            return null;
        }
        #endregion

        #region Application close/ending
        /// <summary>
        /// Closing-event handler
        /// </summary>
        private void mainwindow_Closing(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closng of application - check if possible
            e.Cancel = !Wrapper.Closing();
        }

        /// <summary>
        /// Closed-event handler 
        /// </summary>
        private void mainwindow_Closed(Object sender, EventArgs e)
        {
            // Detached here because mainwindow_Load attached it; the application-ending event is
            // then broadcast so other components can react before the process ends.
            CheckInternet.Instance.InternetConnectionStatusChangedEvent -= InternetConnectionStatusChangedEvent;
            EventBroker.EventManager.Invoke("Application.SDP3ApplicationEnding", this, new EventArgs());
        }



        /// <summary>
        /// Handler foe visibility changes to Enable hide and show menu items.
        /// The code updats all depended menu-structures
        /// </summary>
        private void MenuItemVisibilityChanged(Object sender, VisibilityChangedEventArgs e)
        {
            // Looks the item up by name in this window's logical tree; names not found here are
            // ignored, so components may publish changes for items this window lacks.
            var item = LogicalTreeHelper.FindLogicalNode(this, e.Name) as MenuItem;
            if (item != null)
            {
                item.Visibility = e.Visibility;
            }
        }

        /// <summary>
        /// Handler for isEnabled changes to enable or disable, menuitems.
        /// The code updates all depended menu-structures.
        /// </summary>
        private void MenuItemIsEnabledChanged(Object sender, IsEnabledChangedEventArgs e)
        {
            // Of the three mirror handlers only this one re-posts itself to the dispatcher when
            // raised off the UI thread; the visibility and checked handlers set the item directly.
            if (!System.Windows.Application.Current.CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() => MenuItemIsEnabledChanged(sender, e)));
                return;
            }

            var item = LogicalTreeHelper.FindLogicalNode(this, e.Name) as MenuItem;
            if (item != null)
            {
                item.IsEnabled = e.IsEnabled;
            }
        }

        /// <summary>
        /// Handler for IdChecked changes to enable or disable, menuitems.
        /// The code updates all depended menu-structures.
        /// </summary>
        private void MenuItemIsCheckedChanged(Object sender, IsCheckedChangedEventArgs e)
        {
            // Unmatched names are ignored, as in the other two mirror handlers.
            var item = LogicalTreeHelper.FindLogicalNode(this, e.Name) as MenuItem;
            if (item != null)
            {
                item.IsChecked = e.IsChecked;
            }
        }
        #endregion Application close/ending

        #endregion Application Revert
        /// <summary>
        /// Appends release text to the current Title, so callers first reset Title to the base
        /// title. Example: type FIELDTEST with name R1 appends " FIELDTEST [R1]"; type RELEASE with
        /// an empty name appends nothing.
        /// </summary>
        private void UpdateTitle()
        {
            var releaseType = Wrapper.ReleaseType.ToString();
            var releaseName = Wrapper.ReleaseName;
            var fullReleaseName = string.Empty;

            if (releaseType != "RELEASE")
            {
                fullReleaseName += " " + releaseType;
            }

            if (releaseName != string.Empty)
            {
                fullReleaseName += " [" + releaseName + "]";
            }

            Title += fullReleaseName;
        }

        /// <summary>
        /// Demo mode takes priority over everything else. Otherwise permission letters B and H
        /// select the IM picture set and any other letter the BusAndTruck set, each with an _RC
        /// variant for PRELIMINARY, an _FT variant for FIELDTEST and a plain one for every other
        /// type. Example: letter H with FIELDTEST gives StartPicture_IM_FT.png.
        /// </summary>
        private void UpdateStartPicture()
        {
            if (DemoMode)
            {
                StartPicture = "Resources/StartPicture_DemoMode.png";
                return;
            }

            var permissionLetter = Wrapper.GetPermissionLevel();
            var releaseTypeString = Wrapper.ReleaseType.ToString();

            if (permissionLetter == "B" || permissionLetter == "H")
            {
                if (releaseTypeString == "PRELIMINARY")
                {
                    StartPicture = "Resources/StartPicture_IM_RC.png";
                    return;
                }

                if (releaseTypeString == "FIELDTEST")
                {
                    StartPicture = "Resources/StartPicture_IM_FT.png";
                    return;
                }

                StartPicture = "Resources/StartPicture_IM.png";
                return;
            }

            if (releaseTypeString == "PRELIMINARY")
            {
                StartPicture = "Resources/StartPicture_BusAndTruck_RC.png";
                return;
            }

            if (releaseTypeString == "FIELDTEST")
            {
                StartPicture = "Resources/StartPicture_BusAndTruck_FT.png";
                return;
            }

            StartPicture = "Resources/StartPicture_BusAndTruck.png";
        }


        /// <summary>
        /// Starts the external BICT executable from its fixed install path; any failure to start is
        /// rethrown to the caller.
        /// </summary>
        private void MenuItemBict_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var proc = new Process();
                proc.StartInfo = new ProcessStartInfo(@"C:\Program Files (x86)\BICT\BICT.exe");
                proc.Start();
            }
            catch (Exception)
            {
                throw;
            }         
        }

        #region Operational data
        /// <summary>
        /// A method that manages the enabling and disabling of the Operational Data Menu Item in the File - Menu
        /// </summary>
        private void EnableDisableOperationalDataMenuItem(object o, GenericEventArgs<bool> e)
        {
            // Activate/Disable the menu item, based on if there are any fault present or not
            MenuEvents.MenuItems["MenuItemOperationalData"].IsEnabled = e.Value && Wrapper.IsAuthorized && !DemoMode;
        }
        #endregion Operational Data       
        
        
    }      
}
