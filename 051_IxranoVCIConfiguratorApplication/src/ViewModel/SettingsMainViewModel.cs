/*
 * Presents one VCIConfigurationData object to the settings screen and writes each edit straight
 * into it, raising change notifications so bound controls refresh. The constructor builds the
 * network and encryption child view models and subscribes to their PropertyChanged. Init must then
 * be called to hand the data to both children and to normalize network type and password state,
 * because every getter here dereferences the data object. Validation is delegated to the data
 * object through IDataErrorInfo. Saving only builds a summary of old versus new data and passes it
 * to OnContinueToSave subscribers.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Ixrano.Sdp.MVVMFramework.ViewModel;
using Ixrano.VCIConfigurator.Application.ViewModel;
using Ixrano.VCIConfigurator.Enterprise.Model;

namespace Ixrano.VCIConfigurator.Application.ViewModel
{
    /// <summary>
    /// This is the mail model of  settings menu.
    /// Use it for the main settngs, the name of the device, the password and the network type
    /// </summary>
    internal class SettingsMainViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Every setter here and both child view models edit this object in place; _oldData is
        /// never written here and only serves as the baseline passed to SummaryViewModel on save.
        /// </summary>
        protected VCIConfigurationData _data;
        private VCIConfigurationData _oldData;
        private RelayCommand _saveVCIConfigurationData;
        private short _vciChannelNumber;
        /// <summary>
        /// Despite its name this is a handler type, receiving the summary built at save time rather
        /// than an EventArgs object.
        /// </summary>
        public delegate void ContinueToSaveEventArgs(SummaryViewModel summaryViewModel);
        private bool _showPassword;
        private SummaryViewModel _summary;
        private bool _changeConfigPassword;
        private bool _changeConfigPasswordEnabled;
        
        public void Init(VCIConfigurationData data, VCIConfigurationData oldData)
        {
            _data = data;
            _oldData = oldData;


            // The children must receive the data before VCINetworkType is assigned below, because
            // that setter raises PropertyChanged and SettingsNetworkViewModel handles it by
            // reading its own Data.
            SettingsNetworkVM.Init(_data);
            SettingsEncryptionVM.Init(_data);
           
            // Any network type other than the two known ones is coerced to AdHoc, and
            // the assignment goes through the setter so listeners see the change.
            switch (data.VCINetworkType)
            {
                case VCIConfigurationData.NetworkType.AdHoc:
                    VCINetworkType = (int)VCIConfigurationData.NetworkType.AdHoc;
                    break;
                case VCIConfigurationData.NetworkType.Infrastructure:
                    VCINetworkType = (int)VCIConfigurationData.NetworkType.Infrastructure;
                    break;
                default:
                    VCINetworkType = (int)VCIConfigurationData.NetworkType.AdHoc;
                    break;
            }

            // With no stored password, changing it is forced on and the checkbox disabled, so the
            // user must enter one; both entry fields start empty.
            if (string.IsNullOrEmpty(data.ConfigurationPassword))
            {
                ChangeConfigPassword = true;
                ChangeConfigPasswordEnabled = false;

                ConfigurationPassword = string.Empty;
                ConfigurationPasswordRepeat = string.Empty;
            }
            else
            {
                ChangeConfigPassword = false;
                ChangeConfigPasswordEnabled = true;

                // The repeat field is filled with the stored password so the two fields agree from
                // the start.
                ConfigurationPasswordRepeat = ConfigurationPassword;
            }

        }


        public SettingsMainViewModel()
        {
            SettingsNetworkVM = new SettingsNetworkViewModel(this);
            SettingsEncryptionVM = new SettingsEncryptionViewModel(this);

            SettingsNetworkVM.PropertyChanged += OnPropertyChanged;
            SettingsEncryptionVM.PropertyChanged += OnPropertyChanged;
        }

        public string VCIName
        {
            get { return _data.VCIName; }
            set
            {
                _data.VCIName = value;
                OnPropertyChanged(() => VCIName);
            }
        }

        public bool VCIIsPasswordProtected
        {
            get { return _data.PasswordProtected; }
            set
            {
                _data.PasswordProtected = value;
                OnPropertyChanged(() => VCIIsPasswordProtected);
            }
        }

        public bool ShowPassword
        {
            get { return _showPassword; }
            set
            {
                _showPassword = value;
                OnPropertyChanged(() => ShowPassword);
            }
        }

        public string VCIPassword
        {
            get { return _data.VCIPassword; }
            set
            {
                _data.VCIPassword = value;
                OnPropertyChanged(() => VCIPassword);
            }
        }

        public bool ChangeConfigPassword
        {
            get
            {               
                return _data.ChangeConfigPassword;
            }
            set
            {
                _data.ChangeConfigPassword = value;
                OnPropertyChanged(() => ChangeConfigPassword);
            }
        }

        /// <summary>
        /// Unlike ChangeConfigPassword this flag lives only in the view model and is not stored in
        /// the data object.
        /// </summary>
        public bool ChangeConfigPasswordEnabled
        {
            get { return _changeConfigPasswordEnabled; }
            set
            {
                _changeConfigPasswordEnabled = value;
                OnPropertyChanged(() => ChangeConfigPasswordEnabled);
            }
        }
      
        public string ConfigurationPassword
        {
            get { return _data.ConfigurationPassword; }
            set
            {
                _data.ConfigurationPassword = value;
                OnPropertyChanged(() => ConfigurationPassword);
                // Also notifying the repeat field makes WPF re-read its IDataErrorInfo entry when
                // only the first field changed.
                OnPropertyChanged(() => ConfigurationPasswordRepeat);
            }
        }

        public string ConfigurationPasswordRepeat
        {
            get { return _data.ConfigurationPasswordRepeat; }
            set
            {
                _data.ConfigurationPasswordRepeat = value;
                OnPropertyChanged(() => ConfigurationPasswordRepeat);
            }
        }

        public int VCINetworkType
        {
            get { return (int) _data.VCINetworkType; }
            set
            {
                // The int from the view is narrowed to ushort before the enum cast, so an
                // out-of-range value wraps, e.g. -1 becomes 65535.
                _data.VCINetworkType = (VCIConfigurationData.NetworkType)(ushort)value;
                OnPropertyChanged(() => VCINetworkType);
                
            }
        }
     

        /// <summary>
        /// Read by the save command's CanExecute, so the button enables exactly when the data
        /// object reports itself valid.
        /// </summary>
        public bool CanSave
        {
            get { return _data.IsValid; }
        }

        public event ContinueToSaveEventArgs OnContinueToSave;
        public event EventHandler OnCloseApplication;
        public event EventHandler OnReadVCIConfigDataFinished;
        public SettingsNetworkViewModel SettingsNetworkVM { get; set; }
        public SettingsEncryptionViewModel SettingsEncryptionVM { get; set; }

        public ICommand SaveVCIConfigurationDataCommand
        {
            get
            {
                // Created on first access and cached, so bindings always receive the same command
                // instance.
                return _saveVCIConfigurationData ??
                       (_saveVCIConfigurationData = new RelayCommand(param => SaveVCIConfigurationData(),
                                                                     param => CanSave));
            }
        }

        /// <summary>
        /// Nothing is written here; the summary compares the untouched old data with the edited
        /// data, and if no one subscribes, saving does nothing.
        /// </summary>
        private void SaveVCIConfigurationData()
        {
            var summary = new SummaryViewModel(_oldData, _data);

            if (OnContinueToSave != null)
            {
                OnContinueToSave.Invoke(summary);
            }
        }

        /// <summary>
        /// Error text for each property comes from the data object, so validation rules live in the
        /// model.
        /// </summary>
        public string this[string propertyName]
        {
            get { return _data[propertyName]; }
        }

        public string Error
        {
            get { return _data.Error; }
        }


        /// <summary>
        /// Shared by both child view models; InvalidateRequerySuggested makes WPF re-evaluate
        /// CanExecute, so the save button follows validity as network or encryption fields change.
        /// </summary>
        private static void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
