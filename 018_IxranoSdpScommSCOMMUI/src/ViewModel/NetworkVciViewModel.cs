/*
 * Wraps one discovered network VCI for display and offers commands to toggle it as a favorite and
 * to connect to it through the wireless handler from the hardware factory. Display properties read
 * through to the wrapped INetworkVci and fall back to null, false or unknown when it is null.
 * Connecting is asynchronous: Connect optionally sets a password, marks the list and wizard as
 * connecting and disabled, and starts the attempt with ConnectDone as callback. ConnectDone turns
 * an HwException into a message, shows it on the UI thread and, on failure, re-enables the wizard,
 * which starts a new search.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.MVVMFramework.ViewModel;
using Ixrano.Sdp.Scomm.Hardware.Enterprise;
using Ixrano.Sdp.Scomm.Hardware.Facade;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.Scomm.SCOMMUI.ViewModel
{
    public class NetworkVciViewModel : ViewModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Source name passed with every log entry from this class.
        /// </summary>
        private const string FILENAME = "NetworkVciViewModel";

        private RelayCommand _connectCommand;
        private RelayCommand _favoriteCommand;
        private readonly INetworkVci _nVci;
        private readonly IVCIConnectWirelessHandler _wirelessHandler;
        private readonly NetworkVciListViewModel _parentModel;
        private bool _isVisible = true;
        /// <summary>
        /// Per-item guard that keeps Connect from starting a second attempt while one is running;
        /// ConnectDone clears it.
        /// </summary>
        private bool IsConnecting;
        private bool _isSelected;
        private bool _isFavorite;

        public NetworkVciViewModel(INetworkVci nVci, NetworkVciListViewModel parentModel)
        {
            _wirelessHandler = Factory.GetHardwareManager().GetVCIConnectWirelessHandler();
            _nVci = nVci;
            // The IsFavorite setter also writes the value to the wrapped object, so this writes
            // the wrapped flag back to itself.
            IsFavorite = (_nVci != null) && _nVci.IsFavorite;
            _parentModel = parentModel;
            IsVisible = true;
        }

        ~NetworkVciViewModel()
        {
        }


        public ICommand FavoriteCommand
        {
            get
            {
                // Created once on first read; the command can always execute.
                return _favoriteCommand ??
                       (_favoriteCommand = new RelayCommand(param => MarkFavorite(), param => true));
            }
        }

        private void MarkFavorite()
        {
            // A result of 0 counts as success, and only then does the flag flip, which the setter
            // also writes to the wrapped object.
            int result = _wirelessHandler.StoreFavoriteNetworkVci(GetWrappedObject);

            if (result == 0)
                IsFavorite = !IsFavorite;
            // Reapplies the filters without reordering, so an entry unmarked while only favorites
            // are shown becomes hidden.
            _parentModel.ShowLogic(false);
        }

        public ICommand ConnectCommand
        {
            get
            {
                // This runs on each read of the property, which happens when a binding fetches the
                // command, not on each execution of Connect.
                Log.WriteInfoLogEvent("User pressed 'Connect to wireless VCI'", FILENAME);
                return _connectCommand ?? (_connectCommand = new RelayCommand(Connect));
            }
        }

        private void Connect(object o)
        {
            // Inactive or in-use VCIs, including a null wrapped object, are ignored without any
            // message.
            if (!IsActive || StatusUsed)
                return;

            if (!IsConnecting)
            {
                // The command parameter is expected to be the view's PasswordBox; any other
                // parameter, null included, skips setting a password.
                PasswordBox pwBox = o as PasswordBox;
                if (pwBox != null)
                {
                    // set the password if one is required
                    try
                    {
                        _wirelessHandler.SetNetworkVCIConnectionPassword(GetWrappedObject, pwBox.Password);
                    }
                    catch (HwException)
                    {
                        // Failing to set the password ends here, before any connecting state,
                        // cursor or wizard state has changed.
                        var msgBox = new ExtendedMessageBox(ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Error)
                        {
                            Title = Utils.GetText("ConnectingFailedTitle"),
                            SizeToContent = SizeToContent.WidthAndHeight,
                            Owner = Application.Current.MainWindow,
                            WindowStartupLocation = WindowStartupLocation.CenterOwner
                        };
                        msgBox.Show(Utils.GetText("ConnectingFailed"));
                        Log.WriteErrorLogEvent("Could not set password on network vci.", FILENAME);

                        return;
                    }                    
                }
                // Busy state and wait cursor are set before the async call starts, so the callback
                // always finds them set and can undo them.
                IsConnecting = true;
                _parentModel.IsConnecting = IsConnecting;
                _parentModel.IsEnabled = false;
                Mouse.OverrideCursor = Cursors.Wait;
                _wirelessHandler.ConnectedTo = GetWrappedObject;
                // The target is recorded on the handler as ConnectedTo and the same object is
                // passed as the attempt's target.
                _wirelessHandler.TryConnectToNetworkVciAsync(_wirelessHandler.ConnectedTo, ConnectDone);
            }
        }

        /// <summary>
        /// A null or non-HwException argument counts as success. UI work goes through the
        /// dispatcher because this runs as the async operation's callback.
        /// </summary>
        private void ConnectDone(object ex)
        {
            bool success = true;
            Hardware.Enterprise.HwException exc = ex as HwException;
            string resultText = "";
            
            if (exc != null)
            {
                Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils.ResultType resultType =
                    _wirelessHandler.GetResultType(exc);

                // Two result types get their own text; every other type shows the generic failure
                // text.
                switch (resultType)
                {
                    case Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils.ResultType.IDS_WRONG_NETWORK_VCI_CONNECTION_PASSWORD:
                        resultText = Utils.GetText("WrongPassword");
                        break;
                    case Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils.ResultType.IDS_NETWORK_VCI_SERVICE_NOT_RUNNING:
                        resultText = Utils.GetText("ConnectingFailedServerNotRunning");
                        break;
                        default:
                          resultText = Utils.GetText("ConnectingFailed");
                          break;
                }

                success = false;
            }

            Application.Current.Dispatcher.Invoke(new Action(
                () =>
                    {

                        // The cursor is reset in both outcomes. Only on failure is the wizard
                        // re-enabled, and its IsEnabled setter then starts a new search; on
                        // success it stays disabled.
                        Mouse.OverrideCursor = null;
                        if (!success)
                        {
                            var msgBox = new ExtendedMessageBox(ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Error)
                                             {
                                                 Title = Utils.GetText("ConnectingFailedTitle"),
                                                 SizeToContent = SizeToContent.WidthAndHeight,
                                                 Owner = Application.Current.MainWindow,
                                                 WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                             };
                                msgBox.Show(resultText);
                            _parentModel.IsEnabled = true;
                        }
                    }));
            // Cleared in both outcomes so Connect can start another attempt.
            IsConnecting = false;
            _parentModel.IsConnecting = IsConnecting;
        }


        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged();
            }
        }

        public string ConfiguredName
        {
            // These read-throughs return null when no VCI is wrapped.
            get { return _nVci == null ? null : _nVci.ConfiguredName; }
        }

        public string ClientIpAddress
        {
            get { return _nVci == null ? null : _nVci.ClientIpAddress; }
        }

        public string DeviceIpAddress
        {
            get { return _nVci == null ? null : _nVci.DeviceIpAddress; }
        }

        public string SerialNumber
        {
            get { return _nVci == null ? null : _nVci.SerialNumber; }
        }

        /// <summary>
        /// Each read logs a warning for a non-Ixrano VCI, so bindings may log it repeatedly.
        /// </summary>
        public bool IsIxranoVci
        {
            get
            {
                if (_nVci != null)
                {
                    if (!_nVci.IsIxranoVci)
                    {
                        Log.WriteWarningLogEvent("Non-Ixrano VCI found: " + _nVci.ConfiguredName, FILENAME);
                    }

                    return _nVci.IsIxranoVci;
                }
                return false;
            }
        }

        public bool IsActive
        {
            get { return _nVci != null && _nVci.IsActive; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; OnPropertyChanged(); }
        }

        public bool StatusUsed
        {
            get
            {
                // No wrapped VCI counts as used, so Connect ignores it and the filters treat it
                // like a busy one.
                if (_nVci == null)
                {
                    return true;
                }

                NetworkVciUsage usage = _nVci.Usage;

                // Every usage other than VCI_USAGE_FREE counts as used.
                return !(usage == NetworkVciUsage.VCI_USAGE_FREE);
                
            }
        }

        public string StatusString
        {
            get
            {
                if (_nVci != null)
                {
                    // Only these three usages get a text; any other usage returns null, even when
                    // StatusUsed is true.
                    switch (_nVci.Usage)
                    {
                        case NetworkVciUsage.VCI_USAGE_REMOTE:
                        case NetworkVciUsage.VCI_USAGE_USB:
                        case NetworkVciUsage.VCI_USAGE_CONFIG:
                            return Utils.GetText("VciAlreadyInUse");
                    }
                }
                return null;
            }
        }

        public NetworkVciAccessability Accessability
        {
            get { return _nVci == null ? NetworkVciAccessability.VCI_ACCESS_UNKNOWN : _nVci.Accessability; }
        }

        public bool IsFavorite
        {
            get { return _isFavorite; }
            set
            {
                _isFavorite = value;
                OnPropertyChanged();
                // The change is raised and copied to the wrapped object even when the value is
                // unchanged.
                if (GetWrappedObject != null)
                    GetWrappedObject.IsFavorite = value;
            }
        }

        public INetworkVci GetWrappedObject
        {
            // The raw hardware object, passed to the wireless handler calls.
            get { return _nVci; }
        }
    }
}
