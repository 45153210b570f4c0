/*
 * Builds the summary of changes shown before saving and writes the new configuration in the
 * background. The constructor compares old and new VCIConfigurationData field by field into
 * PropertyList; each row holds an id, a display value and whether the value differs. Rows for
 * secret values show asterisks instead of the text, and encryption keys are never read at all:
 * fixed-length mask strings stand in for them. SaveVCIConfigurationDataCommand starts a
 * BackgroundWorker, and its completion handler sets SaveStatus and, on success, Success.
 */
using System.Collections.ObjectModel;
using Ixrano.Sdp.MVVMFramework.ViewModel;
using Ixrano.VCIConfigurator.Enterprise.Model;
using Ixrano.Sdp.LogHandler;
using System.ComponentModel;

namespace Ixrano.VCIConfigurator.Application.ViewModel
{
    internal class SummaryViewModel : ViewModelBase
    {
        /// <summary>
        /// Only the lengths of these strings reach the UI, through TranslateToAsterisks: the
        /// WEP-64, WEP-128 and WPA masks give 10, 26 and 64 asterisks.
        /// </summary>
        private const string WEP64Mask = "1234567890";
        private const string WEP128Mask = "12345678901234567890123456";
        private const string WPAMask = "1234567890123456789012345678901234567890123456789012345678901234";

        private readonly VCIConfigurationData _oldData;
        private readonly VCIConfigurationData _newData;
        /// <summary>
        /// Stays null until a write succeeds; a failed write changes only SaveStatus.
        /// </summary>
        private bool? _success; 
        private ObservableCollection<VCIConfigurationProperty> _propertyList;
        private SaveStatusEnum _saveStatus;

        public event System.EventHandler OnWriteSettingsSucceeded;

        public SummaryViewModel(VCIConfigurationData oldData, VCIConfigurationData newData)
        {
            _oldData = oldData;
            _newData = newData;
            _saveStatus = SaveStatusEnum.IdleOrSuccess;
            GeneratePropertyList();
            // PropertyList has no setter, so the change notice is raised here once the list has
            // been built.
            OnPropertyChanged("PropertyList");
        }

        /// <summary>
        /// Gets or sets the SaveStatus.
        /// </summary>
        public SaveStatusEnum SaveStatus
        {
            get { return _saveStatus; }
            set
            {
                _saveStatus = value;
                OnPropertyChanged("SaveStatus");
            }
        }

        /// <summary>
        /// Gets or sets the state of the success.
        /// </summary>
        /// <value>
        /// The state of the success.
        /// </value>
        public bool? Success
        {
            get { return _success; }
            set
            {
                _success = value;
                OnPropertyChanged("Success");
            }
        }

        public ObservableCollection<VCIConfigurationProperty> PropertyList
        {
            get { return _propertyList; }

        }

        private void GeneratePropertyList()
        {
            _propertyList = new ObservableCollection<VCIConfigurationProperty>();
            AddToList("VCIName", _oldData.VCIName, _newData.VCIName);
            AddToList("VCIPasswordProtected", _oldData.PasswordProtected, _newData.PasswordProtected);
            // The VCI password row is added only when the new data is password protected, and the
            // configuration password row only when it is being changed.
            if (_newData.PasswordProtected)
            {
                AddToList("VCIPassword", _oldData.VCIPassword, _newData.VCIPassword, true);
            }
            if (_newData.ChangeConfigPassword)
            {
                AddToList("ConfigurationPassword", _oldData.ConfigurationPassword, _newData.ConfigurationPassword, true);
            }
            AddToList("ConnectionType", _oldData.VCINetworkType, _newData.VCINetworkType);
            AddToList("SSID", _oldData.SSID, _newData.SSID);
            AddToList("Region", _oldData.GeographicalRegion, _newData.GeographicalRegion);
            AddToList("Channel", _oldData.Channel, _newData.Channel);
            AddToList("SearchAllChannels", _oldData.SearchAllChannels, _newData.SearchAllChannels);
            AddToList("IPAssignment", _oldData.IPAssignment, _newData.IPAssignment);
            // Address, netmask and gateway rows appear only for static assignment.
            if (_newData.IPAssignment == VCIConfigurationData.IPAssignmentType.Static)
            {
                AddToList("IPAddress", _oldData.IPAddress, _newData.IPAddress);
                AddToList("IPNetmask", _oldData.IPNetmask, _newData.IPNetmask);
                AddToList("IPGateway", _oldData.IPGateway, _newData.IPGateway);
            }
            AddToList("EncryptionMode", _oldData.EncryptionMode, _newData.EncryptionMode);
            if (_newData.IsWEPEncryption)
            {
                string wepmask = _newData.IsWEP128Encryption ? WEP128Mask : WEP64Mask;
                // When keys are being changed, the old value is empty and the row is flagged as
                // changed; otherwise old and new are the same mask and the row is unchanged. The
                // mask is shown in place of the real key either way.
                string old = _newData.ChangeEncryptionKeys ? "" : wepmask;
                AddToList("WEP-1", old, wepmask, true);
                AddToList("WEP-2", old, wepmask, true);
                AddToList("WEP-3", old, wepmask, true);
                AddToList("WEP-4", old, wepmask, true);
                AddToList("WEPActiveKey", _oldData.WEPActiveKey, _newData.WEPActiveKey);
                AddToList("WEPAuthentication", _oldData.WEPAuthentication, _newData.WEPAuthentication);
            }
            else if (_newData.IsWPAEncryption)
            {
                string old = _newData.ChangeEncryptionKeys ? "" : WPAMask;
                AddToList("WPA", old, WPAMask, true);
                // WPA shows one method for the old and new data, each merged from its group and
                // pairwise setting.
                VCIConfigurationData.EncryptionMethodType oldmethod = getCombinedEncryptionType(_oldData.GroupEncryption, _oldData.PairwiseEncryption);
                VCIConfigurationData.EncryptionMethodType newmethod = getCombinedEncryptionType(_newData.GroupEncryption, _newData.PairwiseEncryption);
                AddToList("EncryptionMethod", oldmethod, newmethod);
            }
            else if (_newData.IsWPA2Encryption)
            {
                string old = _newData.ChangeEncryptionKeys ? "" : WPAMask;
                AddToList("WPA2", old, WPAMask, true);
                AddToList("EncryptionMethod", _oldData.GroupEncryption, _newData.GroupEncryption);
                VCIConfigurationData.EncryptionMethodType oldmethod = getCombinedEncryptionType(_oldData.GroupEncryption, _oldData.PairwiseEncryption);
                VCIConfigurationData.EncryptionMethodType newmethod = getCombinedEncryptionType(_newData.GroupEncryption, _newData.PairwiseEncryption);
                AddToList("EncryptionMethod", oldmethod, newmethod);
            }
        }

        /// <summary>
        /// Equal settings give that setting; otherwise TKIP on either side wins, and any other
        /// unequal pair gives AES. For example, group AES with pairwise TKIP gives TKIP.
        /// </summary>
        private VCIConfigurationData.EncryptionMethodType getCombinedEncryptionType(VCIConfigurationData.EncryptionMethodType groupEncryption, VCIConfigurationData.EncryptionMethodType pairwiseEncryption)
        {
            if (groupEncryption == pairwiseEncryption)
            {
                return groupEncryption;
            }
            else if (groupEncryption == VCIConfigurationData.EncryptionMethodType.TKIP || pairwiseEncryption == VCIConfigurationData.EncryptionMethodType.TKIP)
            {
                return VCIConfigurationData.EncryptionMethodType.TKIP;
            }
            else
            {
                return VCIConfigurationData.EncryptionMethodType.AES;
            }
        }

        private void AddToList(string propertyId, object oldValue, object newValue)
        {
            AddToList(propertyId, oldValue, newValue, false);
        }

        private void AddToList(string propertyId, object oldValue, object newValue, bool hide)
        {
            // A null old value always counts as changed. Otherwise Equals compares values, so
            // boxed enums and bools with the same value count as unchanged.
            bool propertyChanged = oldValue == null || !oldValue.Equals(newValue);
            // The display text comes only from the new value, which must not be null because
            // ToString is called on it.
            string propertyValue = hide ? TranslateToAsterisks(newValue.ToString()) : newValue.ToString();
            VCIConfigurationProperty property = new VCIConfigurationProperty() { PropertyChanged = propertyChanged, PropertyId = propertyId, PropertyValue = propertyValue };
            _propertyList.Add(property);
        }

        private static string TranslateToAsterisks(string str)
        {
            // Only the length carries over: "abc" becomes "***".
            int length = str.Length;
            return new string('*', length);
        }

        /// <summary>
        /// Command "SaveVCIConfigurationDataCommand".
        /// Enables writing the VCIConfigurationData.
        /// </summary>
        private RelayCommand _writeVCIConfigurationData;
        
        public System.Windows.Input.ICommand SaveVCIConfigurationDataCommand
        {
            get
            {
                // Created on first access and then reused. The can-execute delegate always returns
                // true.
                return this._writeVCIConfigurationData ?? (this._writeVCIConfigurationData = new RelayCommand(param => this.WriteVCIConfigurationData(),
                                                                                                              param => true));
            }
        }
        private void WriteVCIConfigurationData()
        {
            SaveStatus = SaveStatusEnum.Writing;
            // Writing is set before the worker starts, on the calling thread. The write runs in
            // WriteConfiguration on a worker thread, and WriteConfigurationCompleted handles the
            // outcome.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += WriteConfiguration;
            bw.RunWorkerCompleted += WriteConfigurationCompleted;
            bw.RunWorkerAsync();
        }

        private void WriteConfigurationCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Successful write
            bool success = e.Error == null && e.Result != null && (bool)e.Result;
            // e.Error is checked first because reading e.Result after an exception throws. A null
            // Result means WriteConfiguration reported failure, so that case is not treated as
            // success.
            if (success)
            {
                SaveStatus = SaveStatusEnum.IdleOrSuccess;
                Success = true;
            }
            else
            {
                SaveStatus = SaveStatusEnum.Failed;
            }
        }

        private void WriteConfiguration(object sender, DoWorkEventArgs e)
        {
            bool success = VCIConfigurationData.WriteVCIConfigurationData(_newData);
            if (!success)
            {
                Log.WriteWarningLogEvent("Error writing configuration settings to VCI.");
                // Returning without setting e.Result leaves it null, which the completion handler
                // treats as failure.
                return;
            }
            else
            {
                e.Result = success;
            }
        }

        /// <summary>
        /// IdleOrSuccess is both the initial state and the state after a successful write; Failed
        /// stays until another write starts.
        /// </summary>
        public enum SaveStatusEnum
        {
            IdleOrSuccess,
            Writing,
            Failed
        }
    }
}
