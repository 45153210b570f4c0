/*
 * View model that exposes the wireless encryption settings of a VCIConfigurationData object to the
 * settings screen. It turns enum values into UInt16 for binding and raises change notifications
 * for every property that depends on an edited value. Init must supply the model before any
 * property is read, because nearly every getter and setter goes through Data. Key getters return
 * fixed mask strings until ChangeEncryptionKeys is on, which the EncryptionMode setter forces once
 * the mode differs from the one captured in Init. Passphrase edits, SSID changes from the network
 * view model and network-type changes from the main view model trigger key regeneration or mode
 * changes, and validation is handed to the model through IDataErrorInfo.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Ixrano.Sdp.MVVMFramework.ViewModel;
using Ixrano.VCIConfigurator.Enterprise.Model;

namespace Ixrano.VCIConfigurator.Application.ViewModel
{
    internal class SettingsEncryptionViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Placeholder strings shown instead of the stored keys while keys are not being changed.
        /// They are 10, 26 and 64 characters long, one per key format.
        /// </summary>
        private const string WEP64Mask = "1234567890";
        private const string WEP128Mask = "12345678901234567890123456";
        private const string WPAMask = "1234567890123456789012345678901234567890123456789012345678901234";

        /// <summary>
        /// Starts true, so keys are hidden until the view changes this.
        /// </summary>
        private bool _hideEncryptionKeys = true;
        /// <summary>
        /// Mode captured by Init. MustSetEnctyptionKeys compares the current mode against it.
        /// </summary>
        private VCIConfigurationData.EncryptionModeType _encryptionModeOriginal;

        public SettingsEncryptionViewModel(SettingsMainViewModel settingsMainViewModel)
        {
            // Listens to the main settings screen for network type changes and to the network
            // settings screen for SSID changes, so that they can update keys and allowed modes here.
            settingsMainViewModel.PropertyChanged += PropertyChangedHandler;
            settingsMainViewModel.SettingsNetworkVM.PropertyChanged += PropertyChangedHandler;
            // WPAAllowed starts true. Only a VCINetworkType change to AdHoc sets it false.
            WPAAllowed = true;
        }

        /// <summary>
        /// ChangeEncryptionKeys is set through its setter, not the model, so the model's
        /// SkipEncryptionKeyValidation also becomes true. All key properties are then notified, so
        /// the view shows masks until the mode is changed.
        /// </summary>
        public void Init(VCIConfigurationData data)
        {
            Data = data;
            _encryptionModeOriginal = data.EncryptionMode;
            ChangeEncryptionKeys = false;
        }

        #region Model bindings
        public VCIConfigurationData Data { get; set; }

        /// <summary>
        /// The setter raises every mode-derived flag, then only the key properties of the new mode.
        /// For example, if Init saw WEP64 and the user picks WPA2, MustSetEnctyptionKeys is true,
        /// ChangeEncryptionKeys becomes true and WPA2 returns the stored key instead of the mask.
        /// Picking the original mode again does not turn ChangeEncryptionKeys back off.
        /// </summary>
        public UInt16 EncryptionMode
        {
            get { return (UInt16) Data.EncryptionMode; }
            set
            {
                Data.EncryptionMode = (VCIConfigurationData.EncryptionModeType)value;

                OnPropertyChanged(() => EncryptionMode);
                OnPropertyChanged(() => IsWEPEncryption);
                OnPropertyChanged(() => IsWPAEncryption);
                OnPropertyChanged(() => IsWPA2Encryption);
                OnPropertyChanged(() => IsWPAOrWPA2Encryption);
                OnPropertyChanged(() => IsEncryption);
                OnPropertyChanged(() => MustSetEnctyptionKeys);

                if (IsWEPEncryption)
                {
                    OnPropertyChanged(() => WEP1);
                    OnPropertyChanged(() => WEP2);
                    OnPropertyChanged(() => WEP3);
                    OnPropertyChanged(() => WEP4);
                    OnPropertyChanged(() => WEPActiveKeyIndex);
                }
                else if (IsWPAEncryption)
                {
                    OnPropertyChanged(() => WPA);
                }
                else if (IsWPA2Encryption)
                {
                    OnPropertyChanged(() => WPA2);
                }

                if (MustSetEnctyptionKeys)
                {
                    // If the selected mode is different from the one used when the Encryption form was opened
                    // we imply that we will change the Encryption keys
                    // This also prevent accidental data
                    ChangeEncryptionKeys = true;
                }
            }
        }
    
        /// <summary>
        /// The model stores group and pairwise ciphers separately, and this property folds them
        /// into one choice. A mixed pair is reported as TKIP_AES; otherwise the shared group value
        /// is returned.
        /// </summary>
        public UInt16 WPAEncryptionMethod
        {
            get
            {
                if (Data.GroupEncryption != Data.PairwiseEncryption)
                {
                    return (ushort)VCIConfigurationData.EncryptionMethodType.TKIP_AES;
                }
                return (UInt16)Data.GroupEncryption;
            }
            // TKIP_AES is split into group TKIP and pairwise AES. Any other value leaves the model
            // unchanged but still raises the notification.
            set
            {
                switch ((VCIConfigurationData.EncryptionMethodType)value)
                {
                    case VCIConfigurationData.EncryptionMethodType.TKIP:
                    case VCIConfigurationData.EncryptionMethodType.AES:
                        Data.GroupEncryption = (VCIConfigurationData.EncryptionMethodType)value;
                        Data.PairwiseEncryption = (VCIConfigurationData.EncryptionMethodType)value;
                        break;
                    case VCIConfigurationData.EncryptionMethodType.TKIP_AES:
                        Data.GroupEncryption = VCIConfigurationData.EncryptionMethodType.TKIP;
                        Data.PairwiseEncryption = VCIConfigurationData.EncryptionMethodType.AES;
                        break;
                }
                OnPropertyChanged(() => WPAEncryptionMethod);
            }
        }

        /// <summary>
        /// True whenever the current mode differs from the mode recorded by Init, including a
        /// change back to OpenEncryption.
        /// </summary>
        public bool MustSetEnctyptionKeys
        {
            get
            {
                // Only enable encryption key when the mode is changed => has to be changed to enable
                return (Data.EncryptionMode != _encryptionModeOriginal);
            }
        }

        /// <summary>
        /// Validation of keys is skipped exactly when keys are not being changed. All six key
        /// properties are notified because their getters switch between masks and stored values on
        /// this flag.
        /// </summary>
        public bool ChangeEncryptionKeys
        {
            get { return Data.ChangeEncryptionKeys; }
            set
            {
                Data.ChangeEncryptionKeys = value;
                Data.SkipEncryptionKeyValidation = !value;
                OnPropertyChanged(() => ChangeEncryptionKeys);
                OnPropertyChanged(() => WEP1);
                OnPropertyChanged(() => WEP2);
                OnPropertyChanged(() => WEP3);
                OnPropertyChanged(() => WEP4);
                OnPropertyChanged(() => WPA);
                OnPropertyChanged(() => WPA2);
            }
        }

        /// <summary>
        /// Each edit regenerates keys for the current mode straight away, so typed key values can
        /// be overwritten.
        /// </summary>
        public string PassPhrase
        {
            get { return Data.PassPhrase; }
            set
            {
                Data.PassPhrase = value;
                OnPropertyChanged(() => PassPhrase);
                GenerateEncryptionKeysFromPassphraseAndSsid();
            }
        }

        /// <summary>
        /// While keys are not being changed, the mask length follows IsWEP128Encryption, and every
        /// non-WEP128 mode gets the 64-bit mask. The setter writes the model regardless of the
        /// flag. WEP2 to WEP4 behave the same way.
        /// </summary>
        public string WEP1
        {
            get
            {
                if (!ChangeEncryptionKeys)
                {
                    return ((IsWEP128Encryption) ? WEP128Mask : WEP64Mask);
                }
                return Data.WEP1;
            }
            set
            {
                Data.WEP1 = value;
                OnPropertyChanged(() => WEP1);
            }
        }

        public string WEP2
        {
            get
            {
                if (!ChangeEncryptionKeys)
                {
                    return ((IsWEP128Encryption) ? WEP128Mask : WEP64Mask);
                }
                return Data.WEP2;
            }
            set
            {
                Data.WEP2 = value;
                OnPropertyChanged(() => WEP2);
            }
        }

        public string WEP3
        {
            get
            {
                if (!ChangeEncryptionKeys)
                {
                    return ((IsWEP128Encryption) ? WEP128Mask : WEP64Mask);
                }
                return Data.WEP3;
            }
            set
            {
                Data.WEP3 = value;
                OnPropertyChanged(() => WEP3);
            }
        }

        public string WEP4
        {
            get
            {
                if (!ChangeEncryptionKeys)
                {
                    return ((IsWEP128Encryption) ? WEP128Mask : WEP64Mask);
                }
                return Data.WEP4;
            }
            set
            {
                Data.WEP4 = value;
                OnPropertyChanged(() => WEP4);
            }
        }

        // This converts between 0-3 and 1-4 stored in the model
        public int WEPActiveKeyIndex
        {
            // A stored key of 1 gives index 0, and setting index 3 stores 4.
            get { return Data.WEPActiveKey - 1; }
            set 
            {
                Data.WEPActiveKey = value + 1;
                OnPropertyChanged(() => WEPActiveKeyIndex);
            }
        }

        public UInt16 WEPAuthentication
        {
            get { return (UInt16)Data.WEPAuthentication; }
            set
            {
                Data.WEPAuthentication = (VCIConfigurationData.AuthenticationType)value;
                OnPropertyChanged(() => WEPAuthentication);
            }
        }

        /// <summary>
        /// Returns the 64-character mask while keys are not being changed. WPA2 below works the
        /// same way.
        /// </summary>
        public string WPA
        {
            get
            {
                if (!ChangeEncryptionKeys)
                {
                    return WPAMask;
                }
                return Data.WPA;
            }
            set
            {
                Data.WPA = value;
                OnPropertyChanged(() => WPA);
            }
        }

        public string WPA2
        {
            get
            {
                if (!ChangeEncryptionKeys)
                {
                    return WPAMask;
                }
                return Data.WPA2;
            }
            set
            {
                Data.WPA2 = value;
                OnPropertyChanged(() => WPA2);
            }
        }

        /// <summary>
        /// View-only state. It is kept in this object, not in the model.
        /// </summary>
        public bool HideEncryptionKeys
        {
            get { return _hideEncryptionKeys; }
            set
            {
                _hideEncryptionKeys = value;
                OnPropertyChanged(() => HideEncryptionKeys);
            }
        }
        #endregion

        #region View Bindings
        /// <summary>
        /// These flags are read-only pass-throughs to the model. Their notifications are raised by
        /// the EncryptionMode setter and by the network-type handler.
        /// </summary>
        public bool IsWEPEncryption
        {
            get{return Data.IsWEPEncryption;}
        }

        public bool IsWEP128Encryption
        {
            get { return Data.IsWEP128Encryption; }
        }

        public bool IsWPAEncryption
        {
            get { return Data.IsWPAEncryption; }
        }

        public bool IsWPA2Encryption
        {
            get { return Data.IsWPA2Encryption; }
        }

        /// <summary>
        /// Gates SSID-driven key regeneration and the ad-hoc fallback to OpenEncryption.
        /// </summary>
        public bool IsWPAOrWPA2Encryption
        {
            get { return Data.IsWPAEncryption || Data.IsWPA2Encryption; }
        }

        /// <summary>
        /// Every mode other than OpenEncryption counts as encryption.
        /// </summary>
        public bool IsEncryption
        {
            get { return (Data.EncryptionMode != VCIConfigurationData.EncryptionModeType.OpenEncryption); }
        }

        /// <summary>
        /// Plain auto-property with no notification of its own. PropertyChangedHandler raises
        /// WPAAllowed after assigning it.
        /// </summary>
        public bool WPAAllowed
        {
            get;
            set;
        }
        #endregion

        private void GenerateEncryptionKeysFromPassphraseAndSsid()
        {
            // OpenEncryption and any other mode do nothing. A change is only raised when the model
            // reports that it generated keys.
            switch (Data.EncryptionMode)
            {
                case VCIConfigurationData.EncryptionModeType.WEP64Encryption:
                case VCIConfigurationData.EncryptionModeType.WEP128Encryption:
                    // WEP64 and WEP128 share one generator. WPA and WPA2 share
                    // GenerateWPAKeyFromPassphrase but notify only their own key property.
                    if (Data.GenerateWEPKeysFromPassphrase())
                    {
                        OnPropertyChanged(() => WEP1);
                        OnPropertyChanged(() => WEP2);
                        OnPropertyChanged(() => WEP3);
                        OnPropertyChanged(() => WEP4);
                    }
                    break;
                case VCIConfigurationData.EncryptionModeType.WPAEncryption:
                    if (Data.GenerateWPAKeyFromPassphrase())
                    {
                        OnPropertyChanged(() => WPA);
                    }
                    break;
                case VCIConfigurationData.EncryptionModeType.WPA2Encryption:
                    if (Data.GenerateWPAKeyFromPassphrase())
                    {
                        OnPropertyChanged(() => WPA2);
                    }
                    break;
            }
        }

        /// <summary>
        /// Receives events from both the main and the network view models. Property names are
        /// matched as literal strings, and all other names are ignored.
        /// </summary>
        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only WPA modes are regenerated on an SSID change; WEP keys come from the
                // passphrase alone here.
                case "SSID":
                    if (!string.IsNullOrEmpty(Data.PassPhrase) && IsWPAOrWPA2Encryption)
                    {
                        // In order to update WPA and WPA2 encryption keys the SSID have to be known
                        GenerateEncryptionKeysFromPassphraseAndSsid();
                    }
                    break;
                case "VCINetworkType":
                    if (Data.VCINetworkType == VCIConfigurationData.NetworkType.AdHoc)
                    {
                        //Wpa and Wpa2 not alloved if adhoc network type is selected
                        WPAAllowed = false;
                        // Ad-hoc networks forbid WPA and WPA2, so such a mode falls back to
                        // OpenEncryption. The model is written directly, so ChangeEncryptionKeys is
                        // not forced on as it would be through the setter.
                        if (IsWPAOrWPA2Encryption)
                        {
                            //Reset settings if security mode is set to Wpa or Wpa2
                            Data.EncryptionMode = VCIConfigurationData.EncryptionModeType.OpenEncryption;
                            // Notifies EncryptionMode so the view's selector reflects the forced
                            // OpenEncryption.
                            OnPropertyChanged(() => EncryptionMode);
                        }
                    }
                    else
                    {
                        WPAAllowed = true;
                    }
                    // Raised in both branches, so switching back from AdHoc re-enables WPA choices
                    // in the view.
                    OnPropertyChanged(() => WPAAllowed);
                    OnPropertyChanged(() => IsEncryption);
                    OnPropertyChanged(() => IsWPAEncryption);
                    OnPropertyChanged(() => IsWPA2Encryption);
                    OnPropertyChanged(() => IsWPAOrWPA2Encryption);
                    break;
            }
        }


        /// <summary>
        /// IDataErrorInfo per-property validation. The view's property name is passed unchanged to
        /// the model's indexer.
        /// </summary>
        public string this[string propertyName]
        {
            get { return Data[propertyName]; }
        }

        /// <summary>
        /// Object-level error text, taken from the model as is.
        /// </summary>
        public string Error
        {
            get { return Data.Error; }
        }
    }
}
