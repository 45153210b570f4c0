/*
 * Acts as the single UI-side manager for the VCI. On creation it wires four main-menu items and
 * the broker's Hardware.VCIConnectionStatus event to handlers. It keeps the connection flag that
 * decides between the VCI info dialog and a no-VCI notice. Status changes are moved onto the
 * dispatcher thread, passed to VCIFirmwareUpdate first, and may close the wireless connection
 * wizard, whose window and view model live in fields until VciWizardClosing clears them.
 */
using System;
using System.Windows;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.Scomm.Hardware.Facade;
using Ixrano.Sdp.Scomm.SCOMMUI.Facade;
using Ixrano.Sdp.Scomm.SCOMMUI.View;
using Ixrano.Sdp.Scomm.SCOMMUI.ViewModel;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.Scomm.SCOMMUI
{
    /// <summary>
    /// Manager class for the Scomm-UI.
    /// </summary>
    public sealed class SCOMMUIManager : IUSSCOMM
    {
        const string FILENAME = "SCOMMUIManager";
        /// <summary>
        /// Taken by the Instance getter, OpenVCIConnectionWindow and VciWizardClosing. A Monitor
        /// lock is reentrant, so the closing handler can take it on the UI thread while
        /// OpenVCIConnectionWindow still holds it inside ShowDialog.
        /// </summary>
        private static readonly object LockObject = new Object();
        /// <summary>
        /// Set only by VCIConnectionStatus_Changed; it is false until the first status event
        /// arrives.
        /// </summary>
        private bool _isVciConnected;
        /// <summary>
        /// Non-null from creation of the wizard until VciWizardClosing allows a close;
        /// OpenVCIConnectionWindow does nothing while it is set.
        /// </summary>
        private VPresenterWindow _vciWizard;
        private static SCOMMUIManager _instance;
        private VciConnectionWizardViewModel _viewModel;
        private readonly IVCIConnectionCheckerWithStatusDialogs _connectionChecker = new VCIConnectionCheckerWithStatusDialogs();
        /// <summary>
        /// True while the locate message box is open; LocateVCIHardwareCallback reads it to decide
        /// whether to queue another locate request.
        /// </summary>
        private bool _locatingVCIHardware;

        //constructor must be private for singleton raisins
        private SCOMMUIManager()
        {
            // These subscriptions are made once, when Instance first creates the object; the
            // finalizer removes the same handlers.
            Ixrano.Sdp.EventBroker.EventManager.Event<GenericEventArgs<VCIConnectionStatus>>("Hardware.VCIConnectionStatus").Activated
                += VCIConnectionStatus_Changed;
            MenuEvents.MenuItems["MainMenuLocateVCI"].Clicked += LocateVCIHardwareEventHandler;
            MenuEvents.MenuItems["MainMenuDisconnectFromWirelessVCI"].Clicked += CloseWirelessConnections;
            MenuEvents.MenuItems["MainMenuConnectToWirelessVCI"].Clicked += OpenVCIConnectionWindow;
            MenuEvents.MenuItems["MainMenuViewVCI"].Clicked += ShowVciInfoWindow;
        }

        ~SCOMMUIManager()
        {
            Ixrano.Sdp.EventBroker.EventManager.Event<GenericEventArgs<VCIConnectionStatus>>("Hardware.VCIConnectionStatus").Activated
                -= VCIConnectionStatus_Changed;
            MenuEvents.MenuItems["MainMenuLocateVCI"].Clicked -= LocateVCIHardwareEventHandler;
            MenuEvents.MenuItems["MainMenuDisconnectFromWirelessVCI"].Clicked -= CloseWirelessConnections;
            MenuEvents.MenuItems["MainMenuConnectToWirelessVCI"].Clicked -= OpenVCIConnectionWindow;
            MenuEvents.MenuItems["MainMenuViewVCI"].Clicked -= ShowVciInfoWindow;
        }

        // <summary>
        // Gets a instance of the class. This makes the class a singleton
        //  class in the application raisin.
        // </summary>
        public static IUSSCOMM Instance
        {
            get
            {
                lock (LockObject)
                {
                    return _instance ?? (_instance = new SCOMMUIManager());
                }
            }
        }


        /// <summary>
        /// Opens a wizard window for connecting to VCI
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments</param>
        public void OpenVCIConnectionWindow(object sender, EventArgs e)
        {
            lock (LockObject)
            {
                // Before the window is shown, existing network VCI connections are dropped and the
                // stored window settings are read and handed to the view model; VciWizardClosing
                // later stores them back.
                if (_vciWizard == null)
                {
                    Log.WriteInfoLogEvent("Opening the wireless-vci-wizard window.", FILENAME);

                    var wirelessHandler = Hardware.Facade.Factory.GetHardwareManager().GetVCIConnectWirelessHandler();

                    Log.WriteInfoLogEvent("Disconnecting currently connected wireless vci:s.", FILENAME);
                    // Disconnecting any current Wireless connection.
                    wirelessHandler.DisconnectNetworkVcis();

                    _vciWizard = new VPresenterWindow();
                    _vciWizard.Owner = Application.Current.MainWindow;

                    Log.WriteInfoLogEvent("Getting window specific settings.", FILENAME);
                    IConnectWindowSettings windowSettings;
                    wirelessHandler.GetWindowSettings(out windowSettings);

                    _viewModel = new VciConnectionWizardViewModel(windowSettings);

                    _vciWizard._ContentControlWirelessVCIs.Content = _viewModel;
                    _vciWizard.Closing += VciWizardClosing;
                    // ShowDialog is modal, so this call and the lock stay held until the window
                    // closes.
                    _vciWizard.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Shows a window with VCI information
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments</param>
        public void ShowVciInfoWindow(object sender, EventArgs e)
        {
            if (_isVciConnected)
            {
                MessageBoxes.ShowVciInfo();
            }
            else
            {
                var header = Utils.GetTextAuthorizer("NoVCIHdr");
                var msg = Utils.GetTextAuthorizer("NoVCI");
                MessageBoxes.ShowInformationDialog(header, msg);
            }
        }

        public IVCIConnectionCheckerWithStatusDialogs GetVCIConnectionChecker()
        {
            return _connectionChecker;
        }

        /// <summary>
        /// Handles the event VCIConnectionStatus_Changed
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments</param>
        private void VCIConnectionStatus_Changed(object sender, GenericEventArgs<VCIConnectionStatus> e)
        {
            // Status events may be raised off the UI thread. The handler re-queues itself on the
            // dispatcher and returns, so the rest always runs on the UI thread, where dialogs and
            // the wizard can be touched.
            if (!Application.Current.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Normal,
                    new Action(() => VCIConnectionStatus_Changed(sender, e)));
                return;
            }

            // The firmware check runs before the flag is updated and may show modal dialogs, start
            // a reinstall or end the application, so _isVciConnected changes only after the user
            // has dealt with it.
            VCIFirmwareUpdate.UpdateVciFirmwareOnConnectionStatusChanged(e.Value);
            _isVciConnected = !(e.Value.ConnectionType == VCIConnectionType.NotConnected);
            // Any connection type other than NotConnected closes an open wizard; Close raises
            // VciWizardClosing, which may still cancel it.
            if (_vciWizard != null && _isVciConnected)
            {
                Log.WriteInfoLogEvent("VCI connection appeared when the wireless-vci-wizard window was open. Closing the window.", FILENAME);
                _vciWizard.Close();
            }
        }

        /// <summary>
        /// Handles the closing of the wireless-vci-wizard window.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments</param>
        private void VciWizardClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            lock (LockObject)
            {
                Log.WriteInfoLogEvent("Closing wireless-vci-wizard window.", FILENAME);

                // A close goes ahead only when a view model exists that is neither connecting nor
                // refreshing; its settings are then saved and both fields cleared so a new wizard
                // can open. Otherwise, including a null view model, the close is cancelled.
                if (_viewModel != null && !_viewModel.IsConnecting && !_viewModel.IsRefreshing)
                {
                    var wirelessHandler = Hardware.Facade.Factory.GetHardwareManager().GetVCIConnectWirelessHandler();

                    Log.WriteInfoLogEvent("Storing settings specific to the wireless-wizard window.", FILENAME);
                    wirelessHandler.StoreWindowSettings(_viewModel.WindowsSettings);

                    _vciWizard = null;
                    _viewModel = null;
                }
                else
                {
                    Log.WriteInfoLogEvent("Threads are still alive. Aborting close of the wireless-wizard window.", FILENAME);
                    // Cancel the close like threads are still alive
                    // wizard is disposed from event VCIConnectionStatus_Changed if needed
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Locate VCI event handler
        /// </summary>
        /// <param name="o">Sender object</param>
        /// <param name="ex">EventArgs</param>
        private void LocateVCIHardwareEventHandler(object o, EventArgs ex)
        {
            // The flag is set before the first request and cleared only after the user dismisses
            // the modal box, so each completed locate request queues the next one while the box is
            // open.
            _locatingVCIHardware = true;

            AddLocateVCIHardwareTask();
            var msgBox = new UserFramework.UI.ExtendedMessageBox(ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Information)
            {
                Title = Utils.GetText("LocatingVCITitle")
            };
            msgBox.Show(Utils.GetText("LocatingVCIMessage"));
            _locatingVCIHardware = false;
        }

        /// <summary>
        /// After the flag is cleared, the next callback to arrive queues nothing, which ends the
        /// chain.
        /// </summary>
        private void LocateVCIHardwareCallback(object o)
        {
            if (_locatingVCIHardware)
            {
                AddLocateVCIHardwareTask();
            }
        }

        private void AddLocateVCIHardwareTask()
        {
            var vciHandler = Hardware.Enterprise.HwManager.Instance.GetVCIHandler();
            vciHandler.LocateVCIHardwareAsync(LocateVCIHardwareCallback);
        }

        /// <summary>
        /// Drops wireless VCI connections through the hardware facade, the same call
        /// OpenVCIConnectionWindow makes before showing the wizard.
        /// </summary>
        private static void CloseWirelessConnections(object o, EventArgs e)
        {
            var wirelessHandler = Hardware.Facade.Factory.GetHardwareManager().GetVCIConnectWirelessHandler();
            wirelessHandler.DisconnectNetworkVcis();
        }
    }
}
