/*
 * Wraps a VCI configuration object in bindable properties so a form can edit it and write it back.
 * ReadVCIConfigurationData reads the configuration with a password and builds the wrapper. The
 * property setters then validate each entry and, for most fields, push it straight into the
 * wrapped configuration object. WriteVCIConfigurationData applies a pending configuration password
 * and encryption keys, then commits the whole object with the password it was read with. Every
 * editable text field is mirrored in a table of ValidatableProperty entries that the
 * IDataErrorInfo indexer and IsValid consult, and reads of EncryptionMode keep the shared WEP
 * validator's key width in step with the device. Without a configuration object, the getters
 * return fixed defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ixrano.Sdp.LogHandler;
using Ixrano.VCIConfigurator.Enterprise.Validation;
using Smapi.Errors;
using Smapi.Hardware.VCIConfiguration;

namespace Ixrano.VCIConfigurator.Enterprise.Model
{
    /// <summary>
    /// Implements IDataErrorInfo, so bound controls get an error text from this[propertyName]. Also
    /// implements IStringComparer, whose GetString returns the current ConfigurationPassword; the
    /// repeat-password validator is constructed with this instance.
    /// </summary>
    public class VCIConfigurationData : IDataErrorInfo, IStringComparer
    {
        /// <summary>
        /// The wrapped device configuration. It is null only through the parameterless constructor,
        /// and then the getters take their default branches. Most setters and
        /// WriteVCIConfigurationData dereference it directly, so they require a non-null
        /// configuration.
        /// </summary>
        private readonly ICVCIConfiguration _vciConfiguration;
        /// <summary>
        /// Maps property names to the value that failed. Only PropertyValid and PropertyInvalid
        /// change it, and its Count is the number OnValidationErrorsUpdated reports.
        /// </summary>
        private readonly Dictionary<string, object> _invalidPropertyValues = new Dictionary<string, object>();
        /// <summary>
        /// Shared by WEP1 to WEP4. Its IsWEP128 flag is set by the EncryptionMode getter and
        /// setter, so all four keys are judged against the same width.
        /// </summary>
        private readonly WEPValidator _wepValidator;
        /// <summary>
        /// Shared by WPA and WPA2, so an override set on it applies to both.
        /// </summary>
        private readonly WPAValidator _wpaValidator;
        private readonly VCINameValidator _vciNameValidator;
        private readonly VCIPasswordValidator _vciPasswordValidator;
        private readonly ConfigurationPasswordValidator _configurationPasswordValidator;
        private readonly ConfigurationPasswordRepeatValidator _configurationPasswordRepeatValidator;
        /// <summary>
        /// One instance serves IPAddress, IPNetmask and IPGateway.
        /// </summary>
        private readonly IPAddressValidator _ipAddressValidator;
        private readonly SSIDValidator _ssidValidator = new SSIDValidator();
        /// <summary>
        /// Central table keyed by property name. Each entry holds the last value entered or read,
        /// its validator, and the HasValidationError and HasSaveError flags used by the setters,
        /// the indexer and IsValid.
        /// </summary>
        private IDictionary<string, ValidatableProperty> _properties;

        /// <summary>
        /// Builds a wrapper with no configuration object, so every getter takes its null branch.
        /// For example, Channel reads 1, SearchAllChannels reads true and EncryptionMode reads
        /// UnknownEncryption.
        /// </summary>
        public VCIConfigurationData() : this(null){}

        public VCIConfigurationData(ICVCIConfiguration vciConfiguration)
        {
            _vciConfiguration = vciConfiguration;
            _wepValidator = new WEPValidator();
            _wpaValidator = new WPAValidator();
            _vciNameValidator = new VCINameValidator();
            _vciPasswordValidator = new VCIPasswordValidator();
            _configurationPasswordValidator = new ConfigurationPasswordValidator();
            // The repeat validator receives this instance, which exposes ConfigurationPassword
            // through GetString.
            _configurationPasswordRepeatValidator = new ConfigurationPasswordRepeatValidator(this);
            _ssidValidator = new SSIDValidator();
            _ipAddressValidator = new IPAddressValidator();
            _properties = new Dictionary<string, ValidatableProperty>();

            // The keys must equal the names that Utils.GetPropertyName yields in the property
            // bodies and the literals used in IsValid; a mismatch makes the dictionary lookup
            // throw KeyNotFoundException. Because validators are shared, state set on one, such as
            // IsWEP128, applies to every entry registered with it.
            _properties.Add("SSID", new ValidatableProperty("SSID", _ssidValidator));
            _properties.Add("VCIName", new ValidatableProperty("VCIName", _vciNameValidator));
            _properties.Add("VCIPassword", new ValidatableProperty("VCIPassword", _vciPasswordValidator));
            _properties.Add("ConfigurationPassword", new ValidatableProperty("ConfigurationPassword", _configurationPasswordValidator));
            _properties.Add("ConfigurationPasswordRepeat", new ValidatableProperty("ConfigurationPasswordRepeat", _configurationPasswordRepeatValidator));
            _properties.Add("IPAddress", new ValidatableProperty("IPAddress", _ipAddressValidator));
            _properties.Add("IPNetmask", new ValidatableProperty("IPNetmask", _ipAddressValidator));
            _properties.Add("IPGateway", new ValidatableProperty("IPGateway", _ipAddressValidator));
            _properties.Add("WEP1", new ValidatableProperty("WEP1", _wepValidator));
            _properties.Add("WEP2", new ValidatableProperty("WEP2", _wepValidator));
            _properties.Add("WEP3", new ValidatableProperty("WEP3", _wepValidator));
            _properties.Add("WEP4", new ValidatableProperty("WEP4", _wepValidator));
            _properties.Add("WPA", new ValidatableProperty("WPA", _wpaValidator));
            _properties.Add("WPA2", new ValidatableProperty("WPA2", _wpaValidator));
        }

        /// <summary>
        /// The getter returns Unknown when there is no configuration or when the device reports a
        /// mode other than AdHoc or Infrastructure. Setting Unknown, or any cast value outside the
        /// enum, sends the device Unknown.
        /// </summary>
        public enum NetworkType : ushort
        {
            Infrastructure = 0,
            AdHoc = 1,
            Unknown = 2
        }

        /// <summary>
        /// Any regulatory domain the getter does not map reads as Unknown. Setting Unknown, or an
        /// out-of-range value, sends the device Unknown.
        /// </summary>
        public enum Region : ushort
        {
            Europe = 0,
            NorthAmerica = 1,
            China = 2, 
            Japan = 3,
            World = 4,
            Unknown = 5
        }

        /// <summary>
        /// Only Static and DHCP map both ways; everything else becomes Unknown in either direction.
        /// </summary>
        public enum IPAssignmentType : ushort
        {
            Static = 0,
            DHCP = 1,
            Unknown = 2
        }

        /// <summary>
        /// UnknownEncryption is returned only when there is no configuration. An unmapped device
        /// mode reads as OpenEncryption, and setting UnknownEncryption selects Open on the device.
        /// </summary>
        public enum EncryptionModeType : ushort
        {
            OpenEncryption = 0,
            WEP64Encryption = 1,
            WEP128Encryption = 2,
            WPAEncryption = 3,
            WPA2Encryption = 4,
            UnknownEncryption = 5
        }

        /// <summary>
        /// TKIP_AES has no case in GroupEncryption or PairwiseEncryption. It is never returned, and
        /// setting it falls to the default branch and sends Unknown.
        /// </summary>
        public enum EncryptionMethodType : ushort
        {
            TKIP = 0,
            AES = 1,
            TKIP_AES = 2,
            Unknown = 3
        }

        /// <summary>
        /// Any device authentication other than SharedKey, including Unknown, reads as
        /// WEPOpenSystem.
        /// </summary>
        public enum AuthenticationType : ushort
        {
            WEPOpenSystem = 0,
            WEPSharedKey = 1
        }

        /// <summary>
        /// Raised with the Count of _invalidPropertyValues, but only when PropertyValid removes a
        /// name or PropertyInvalid adds one. No call is made when the set is unchanged.
        /// </summary>
        public delegate void ValidationErrorsArgs(uint numberOfValidationErrors);
        public event ValidationErrorsArgs OnValidationErrorsUpdated;

        /// <summary>
        /// Reads the configuration with the given password. On success, the out parameter wraps the
        /// device object and remembers the password. On failure, the out parameter is null and Code
        /// separates a wrong password from every other error.
        /// </summary>
        public static VCIConfigurationResult ReadVCIConfigurationData(string password, out VCIConfigurationData configurationData)
        {
            VCIConfigurationResult result = new VCIConfigurationResult();

            ScommHResult scommResult;
            ICVCIConfiguration configuration;
            bool success = ScommManager.Instance.ReadVCIConfiguration(password, out configuration, out scommResult);
            configurationData = success ? new VCIConfigurationData(configuration) : null;

            if (success)
            {
                // Remembered so the final WriteVCIConfiguration call gets the password the read
                // succeeded with, whatever ConfigurationPassword is edited to later.
                configurationData.OriginalConfigurationPassword = password;

                result.Success = true;
                result.Code = ResultCode.OK;
            }    
            else
            {
                result.Success = false;

                // Only EN_WRONG_PASSWORD_FOR_VCI_CONFIG gets its own code. Every other failure
                // result becomes UnknownError, so callers cannot tell those apart.
                switch (scommResult)
                {
                    case ScommHResult.EN_WRONG_PASSWORD_FOR_VCI_CONFIG:
                        result.Code = ResultCode.WrongConfigurationPassword;
                        break;
                    default:
                        result.Code = ResultCode.UnknownError;
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// The ordinary settings were already applied to the wrapped object by the setters. This
        /// method adds the steps held back until save, then sends the object in one
        /// WriteVCIConfiguration call. Any failed step returns false before that call is made.
        /// </summary>
        public static bool WriteVCIConfigurationData(VCIConfigurationData vciConfigurationData)
        {
            ICVCIConfiguration configuration = vciConfigurationData._vciConfiguration;

            // handle configuration password first
            if (vciConfigurationData.ChangeConfigPassword)
            {
                // Protection is switched on before the password is set. If either call does not
                // return SN_OK, the method stops, leaving the key step and the commit undone.
                ScommHResult result = configuration.SetConfigurationProtection(true);
                if (result != ScommHResult.SN_OK)
                {
                    return false;
                }

                result = configuration.SetConfigurationPassword(vciConfigurationData.ConfigurationPassword);
                if (result != ScommHResult.SN_OK)
                {
                    return false;
                }
            }

            // handle encryption
            if (vciConfigurationData.ChangeEncryptionKeys)
            {
                // Each cast yields null when the current encryption object lacks that interface.
                // The switch returns false when the one it needs is null.
                ICWEPEncryption wepEncryption = configuration.NetworkEncryption as ICWEPEncryption;
                ICWPAEncryption wpaEncryption = configuration.NetworkEncryption as ICWPAEncryption;

                // Open and UnknownEncryption have no case, so no key is written for them and the
                // commit still runs.
                switch (vciConfigurationData.EncryptionMode)
                {
                    case EncryptionModeType.WEP64Encryption:
                    case EncryptionModeType.WEP128Encryption:
                        {
                            if (wepEncryption == null)
                            {
                                return false;
                            }

                            // All four keys come from the stored entries, which are filled only by
                            // the WEP1 to WEP4 setters or GenerateWEPKeysFromPassphrase, never
                            // from the device.
                            wepEncryption.SetEncryptionKey1(vciConfigurationData.WEP1);
                            wepEncryption.SetEncryptionKey2(vciConfigurationData.WEP2);
                            wepEncryption.SetEncryptionKey3(vciConfigurationData.WEP3);
                            wepEncryption.SetEncryptionKey4(vciConfigurationData.WEP4);

                            // An authentication left at Unknown becomes Open, so a WEP
                            // configuration is always committed with an authentication type set.
                            if (wepEncryption.Authentication == ICWEPEncryption.AuthenticationType.Unknown)
                            {
                                wepEncryption.SetAuthentication(ICWEPEncryption.AuthenticationType.Open);
                            }
                        }
                        break;
                    case EncryptionModeType.WPAEncryption:
                        {
                            if (wpaEncryption == null)
                            {
                                return false;
                            }

                            // WPA mode writes the WPA entry. The WPA2 case below writes the WPA2
                            // entry through the same SetEncryptionKey call.
                            wpaEncryption.SetEncryptionKey(vciConfigurationData.WPA);
                        }
                        break;
                    case EncryptionModeType.WPA2Encryption:
                        {
                            if (wpaEncryption == null)
                            {
                                return false;
                            }

                            wpaEncryption.SetEncryptionKey(vciConfigurationData.WPA2);
                        }
                        break; 
                }
            }                      

            // The commit uses the password the configuration was read with, not the
            // ConfigurationPassword possibly set above. The result of WriteVCIConfiguration is
            // returned unchanged.
            string originalConfigPw = vciConfigurationData.OriginalConfigurationPassword;
            bool result2 = ScommManager.Instance.WriteVCIConfiguration(originalConfigPw, configuration);
            return result2;
        }

        /// <summary>
        /// Static passthrough to ScommManager.Instance.ResetVCIConfiguration; no instance state in
        /// this class is read or changed.
        /// </summary>
        public static bool ResetVCIConfiguration()
        {
            return ScommManager.Instance.ResetVCIConfiguration();
        }

        public string VCIName
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return string.Empty;
                }

                // Reading copies the device name into the entry, so the indexer and IsValid
                // validate the device value and not an older edit.
                _properties[Utils.GetPropertyName((() => VCIName))].Value = _vciConfiguration.DeviceName;
                return _vciConfiguration.DeviceName;
            }
            set
            {
                ValidatableProperty property = _properties[Utils.GetPropertyName((() => VCIName))];
                // The value is stored before validation. A rejected entry therefore stays in the
                // table and keeps IsValid false, even though the device value is left alone.
                property.Value = value;

                if (!Validate(property.Name))
                {
                    return;
                }

                ScommHResult result = _vciConfiguration.SetDeviceName(value);

                // HasSaveError becomes true for any result other than SN_OK. EN_NOTIMPL is singled
                // out only so it is not logged; every other failure is logged with the property
                // name and the result code.
                property.HasSaveError = !(result == ScommHResult.SN_OK);

                if (result == ScommHResult.EN_NOTIMPL)
                {
                    property.HasSaveError = true;
                }
                else if (result != ScommHResult.SN_OK)
                {
                    Log.WriteErrorLogEvent("Error in call to SCOMM trying to set the '" + property.Name + "' configuration property. Error code returned: " + result);
                }
            }
        }

        public bool PasswordProtected
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return false;
                }

                // The getter rewrites a plain protected or unprotected state into its
                // communication-limited form on first read. After that the setting stays in the
                // limited form, so a read here can change what is later written to the device.
                // The limited form of Protected is Private; Public has none and stays Public.
                switch (_vciConfiguration.Accessibility)
                {
                    case ICVCIConfiguration.AccessibilityEnum.Protected:
                        _vciConfiguration.SetAccessibility(ICVCIConfiguration.AccessibilityEnum.Private);
                        return true;
                    case ICVCIConfiguration.AccessibilityEnum.Private:
                        return true;
                    case ICVCIConfiguration.AccessibilityEnum.Public:
                        _vciConfiguration.SetAccessibility(ICVCIConfiguration.AccessibilityEnum.Public);
                        return false;
                    default: 
                        return false;
                }
            }
            // True maps to Private and false to Public, so setting never produces Protected, while
            // the getter reports both Protected and Private as true.
            set
            {
                ICVCIConfiguration.AccessibilityEnum accessibility = value ? 
                    ICVCIConfiguration.AccessibilityEnum.Private : 
                    ICVCIConfiguration.AccessibilityEnum.Public;
                _vciConfiguration.SetAccessibility(accessibility);
            }
        }

        public string VCIPassword
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return string.Empty;
                }

                // Same pattern as VCIName: each read refreshes the stored entry from the device
                // before returning it.
                _properties[Utils.GetPropertyName((() => VCIPassword))].Value = _vciConfiguration.AccessibilityPassword;
                return _vciConfiguration.AccessibilityPassword;
            }
            set
            {
                ValidatableProperty property = _properties[Utils.GetPropertyName((() => VCIPassword))];
                property.Value = value;

                // Validation gates the device write. On failure, the device password is untouched
                // while the rejected text remains in the table for IsValid to see.
                if (!Validate(property.Name))
                {
                    return;
                }

                ScommHResult result = _vciConfiguration.SetAccessibilityPassword(value);

                // Result handling matches VCIName: any non-OK result sets HasSaveError, and only
                // results other than EN_NOTIMPL are logged.
                property.HasSaveError = !(result == ScommHResult.SN_OK);

                if (result == ScommHResult.EN_NOTIMPL)
                {
                    property.HasSaveError = true;
                }
                else if (result != ScommHResult.SN_OK)
                {
                    Log.WriteErrorLogEvent("Error in call to SCOMM trying to set the '" + property.Name + "' configuration property. Error code returned: " + result);
                }
            }
        }

        /// <summary>
        /// When true, WriteVCIConfigurationData enables protection and writes
        /// ConfigurationPassword, and IsValid also requires both password entries to be valid. When
        /// false, neither entry is checked or written.
        /// </summary>
        public bool ChangeConfigPassword { get; set; }

        public string ConfigurationPassword
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return string.Empty;
                }

                // The device value seeds the entry only while the entry is null. Once anything is
                // entered, that text wins over the device, and setting null again makes the next
                // read reseed from the device.
                ValidatableProperty property = _properties[Utils.GetPropertyName((() => ConfigurationPassword))];
                if (property.Value == null)
                {
                    property.Value = _vciConfiguration.ConfigurationPassword;
                }

                return property.Value;
            }
            set
            {
                // Nothing is sent to the device here. The password reaches the configuration only
                // in WriteVCIConfigurationData, and only when ChangeConfigPassword is true.
                ValidatableProperty property = _properties[Utils.GetPropertyName((() => ConfigurationPassword))];
                property.Value = value;
                Validate(property.Name); // This is to validate != the null sting when user enters value, even if they then delete the stuff again back to null
            }
        }

        public string ConfigurationPasswordRepeat
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return string.Empty;
                }

                // Never read from the device. It holds only what was set through this property,
                // which the repeat validator checks in Validate.
                return _properties[Utils.GetPropertyName((() => ConfigurationPasswordRepeat))].Value;
            }
            set
            {
                ValidatableProperty property = _properties[Utils.GetPropertyName((() => ConfigurationPasswordRepeat))];
                property.Value = value;
                Validate(property.Name);
            }
        }
        
        public NetworkType VCINetworkType
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return NetworkType.Unknown;
                }

                switch (_vciConfiguration.OperationMode)
                {
                    case ICVCIConfiguration.OperationModeEnum.AdHoc:
                        return NetworkType.AdHoc;
                    case ICVCIConfiguration.OperationModeEnum.Infrastructure:
                        return NetworkType.Infrastructure;
                    default: 
                        return NetworkType.Unknown;
                }
            }
            set
            {
                NetworkType networkType = value;
                switch (networkType)
                {
                    case NetworkType.AdHoc:
                        _vciConfiguration.SetOperationMode(ICVCIConfiguration.OperationModeEnum.AdHoc);
                        break;
                    case NetworkType.Infrastructure:
                        _vciConfiguration.SetOperationMode(ICVCIConfiguration.OperationModeEnum.Infrastructure);
                        break;
                    case NetworkType.Unknown:
                        _vciConfiguration.SetOperationMode(ICVCIConfiguration.OperationModeEnum.Unknown);
                        break;
                    default: 
                        _vciConfiguration.SetOperationMode(ICVCIConfiguration.OperationModeEnum.Unknown);
                        break;
                }
            }
        }

        public string SSID
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return string.Empty;
                }

                // GenerateWPAKeyFromPassphrase reads this property too, so key generation also
                // refreshes the stored SSID entry from the device.
                _properties[Utils.GetPropertyName((() => SSID))].Value = _vciConfiguration.Ssid;
                return _vciConfiguration.Ssid;
            }
            set
            {
                ValidatableProperty property = _properties[Utils.GetPropertyName((() => SSID))];
                property.Value = value;

                if (!Validate(property.Name))
                {
                    return;
                }

                ScommHResult result = _vciConfiguration.SetSsid(value);

                property.HasSaveError = !(result == ScommHResult.SN_OK);

                if (result == ScommHResult.EN_NOTIMPL)
                {
                    property.HasSaveError = true;
                }
                else if (result != ScommHResult.SN_OK)
                {
                    Log.WriteErrorLogEvent("Error in call to SCOMM trying to set the '" + property.Name + "' configuration property. Error code returned: " + result);
                }
            }
        }

        /// <summary>
        /// Reads 1 when there is no configuration; otherwise the device channel is cast to ushort.
        /// </summary>
        public ushort Channel
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return 1;
                }

                return (ushort)_vciConfiguration.Channel;
            }
            set { _vciConfiguration.SetChannel(value); }
        }

        /// <summary>
        /// Reads true when there is no configuration.
        /// </summary>
        public bool SearchAllChannels
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return true;
                }

                return _vciConfiguration.SearchAllChannels;
            }
            set { _vciConfiguration.SetSearchAllChannels(value); }
        }

        public Region GeographicalRegion
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return Region.Unknown;
                }

                switch (_vciConfiguration.RegulatoryDomain)
                {
                    case ICVCIConfiguration.RegulatoryDomainEnum.Europe:
                        return Region.Europe;
                    case ICVCIConfiguration.RegulatoryDomainEnum.NorthAmerica:
                        return Region.NorthAmerica;
                    case ICVCIConfiguration.RegulatoryDomainEnum.China:
                        return Region.China;
                    case ICVCIConfiguration.RegulatoryDomainEnum.Japan:
                        return Region.Japan;
                    case ICVCIConfiguration.RegulatoryDomainEnum.World:
                        return Region.World;
                    default:
                        return Region.Unknown;
                }
            }
            set
            {
                Region region = value;
                switch (region)
                {
                    case Region.Europe:
                        _vciConfiguration.SetRegulatoryDomain(ICVCIConfiguration.RegulatoryDomainEnum.Europe);
                        break;
                    case Region.NorthAmerica:
                        _vciConfiguration.SetRegulatoryDomain(ICVCIConfiguration.RegulatoryDomainEnum.NorthAmerica);
                        break;
                    case Region.China:
                        _vciConfiguration.SetRegulatoryDomain(ICVCIConfiguration.RegulatoryDomainEnum.China);
                        break;
                    case Region.Japan:
                        _vciConfiguration.SetRegulatoryDomain(ICVCIConfiguration.RegulatoryDomainEnum.Japan);
                        break;
                    case Region.World:
                        _vciConfiguration.SetRegulatoryDomain(ICVCIConfiguration.RegulatoryDomainEnum.World);
                        break;
                    default:
                        _vciConfiguration.SetRegulatoryDomain(ICVCIConfiguration.RegulatoryDomainEnum.Unknown);
                        break;
                }
            }
        }

        public IPAssignmentType IPAssignment
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return IPAssignmentType.Unknown;
                }

                switch (_vciConfiguration.AddressType)
                {
                    case ICVCIConfiguration.AddressTypeEnum.Static:
                        return IPAssignmentType.Static;
                    case ICVCIConfiguration.AddressTypeEnum.DHCP:
                        return IPAssignmentType.DHCP;
                    default:
                        return IPAssignmentType.Unknown;
                }
            }
            set
            {
                IPAssignmentType ipAssignment = value;
                switch (ipAssignment)
                {
                    case IPAssignmentType.Static:
                        _vciConfiguration.SetAddressType(ICVCIConfiguration.AddressTypeEnum.Static);
                        break;
                    case IPAssignmentType.DHCP:
                        _vciConfiguration.SetAddressType(ICVCIConfiguration.AddressTypeEnum.DHCP);
                        break;
                    default:
                        _vciConfiguration.SetAddressType(ICVCIConfiguration.AddressTypeEnum.Unknown);
                        break;
                }
            }
        }

        public string IPAddress
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return string.Empty;
                }

                _properties[Utils.GetPropertyName((() => IPAddress))].Value = _vciConfiguration.DeviceIpAddress;
                return _vciConfiguration.DeviceIpAddress;
            }
            set
            {
                ValidatableProperty property = _properties[Utils.GetPropertyName((() => IPAddress))];
                property.Value = value;

                // Only validation gates this write. The return value of SetDeviceIpAddress is not
                // inspected, so HasSaveError is not changed here.
                if (!Validate(property.Name))
                {
                    return;
                }

                _vciConfiguration.SetDeviceIpAddress(value);
            }
        }

        /// <summary>
        /// Same pattern as IPAddress, checked by the same shared IPAddressValidator.
        /// </summary>
        public string IPNetmask
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return string.Empty;
                }

                _properties[Utils.GetPropertyName((() => IPNetmask))].Value = _vciConfiguration.DeviceNetmask;
                return _vciConfiguration.DeviceNetmask;
            }
            set
            {
                ValidatableProperty property = _properties[Utils.GetPropertyName((() => IPNetmask))];
                property.Value = value;

                if (!Validate(property.Name))
                {
                    return;
                }

                _vciConfiguration.SetDeviceNetmask(value);
            }
        }

        /// <summary>
        /// Same pattern as IPAddress; IsValid checks it only when IPAssignment is Static.
        /// </summary>
        public string IPGateway
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return string.Empty;
                }

                _properties[Utils.GetPropertyName((() => IPGateway))].Value = _vciConfiguration.DeviceGateway;
                return _vciConfiguration.DeviceGateway;
            }
            set
            {
                ValidatableProperty property = _properties[Utils.GetPropertyName((() => IPGateway))];
                property.Value = value;

                if (!Validate(property.Name))
                {
                    return;
                }

                _vciConfiguration.SetDeviceGateway(value);
            }
        }

        public EncryptionModeType EncryptionMode
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return EncryptionModeType.UnknownEncryption;
                }

                // Besides mapping the mode, the WEP branches set IsWEP128 on the shared WEP
                // validator. Any read of EncryptionMode therefore keeps the key width in step with
                // the device; IsValid, the Is...Encryption flags and key generation all read it.
                // Example: a device in WEP128 sets IsWEP128 to true before the WEP keys are next
                // validated.
                switch (_vciConfiguration.NetworkEncryption.EncryptionMode)
                {
                    case ICNetworkEncryption.EncryptionModeEnum.Open:
                        return EncryptionModeType.OpenEncryption;
                    case ICNetworkEncryption.EncryptionModeEnum.WEP64:
                        _wepValidator.IsWEP128 = false;
                        return EncryptionModeType.WEP64Encryption;
                    case ICNetworkEncryption.EncryptionModeEnum.WEP128:
                        _wepValidator.IsWEP128 = true;
                        return EncryptionModeType.WEP128Encryption;
                    case ICNetworkEncryption.EncryptionModeEnum.WPA:
                        return EncryptionModeType.WPAEncryption;
                    case ICNetworkEncryption.EncryptionModeEnum.WPA2:
                        return EncryptionModeType.WPA2Encryption;
                    // An unmapped device mode reads as OpenEncryption, not UnknownEncryption.
                    default:
                        return EncryptionModeType.OpenEncryption;
                }
            }
            set
            {
                EncryptionModeType encryptionMode = value;
                // The validator flag is updated before the device mode changes, so keys set
                // afterwards are validated with the new width. Keys already entered are not
                // revalidated by this switch.
                switch (encryptionMode)
                {
                    case EncryptionModeType.OpenEncryption:
                        _vciConfiguration.SetNetworkEncryption(ICNetworkEncryption.EncryptionModeEnum.Open);
                        break;
                    case EncryptionModeType.WEP64Encryption:
                        _wepValidator.IsWEP128 = false;
                        _vciConfiguration.SetNetworkEncryption(ICNetworkEncryption.EncryptionModeEnum.WEP64);
                        break;
                    case EncryptionModeType.WEP128Encryption:
                        _wepValidator.IsWEP128 = true;
                        _vciConfiguration.SetNetworkEncryption(ICNetworkEncryption.EncryptionModeEnum.WEP128);
                        break;
                    case EncryptionModeType.WPAEncryption:
                        _vciConfiguration.SetNetworkEncryption(ICNetworkEncryption.EncryptionModeEnum.WPA);
                        break;
                    case EncryptionModeType.WPA2Encryption:
                        _vciConfiguration.SetNetworkEncryption(ICNetworkEncryption.EncryptionModeEnum.WPA2);
                        break;
                    default:
                        _vciConfiguration.SetNetworkEncryption(ICNetworkEncryption.EncryptionModeEnum.Open);
                        break;
                }
            }
        }

        public EncryptionMethodType GroupEncryption
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return EncryptionMethodType.Unknown;
                }

                // Each EncryptionMode call here rereads the device mode. Outside WPA and WPA2, or
                // when the encryption object is not an ICWPAEncryption, the getter reads Unknown.
                if (EncryptionMode != EncryptionModeType.WPAEncryption && EncryptionMode != EncryptionModeType.WPA2Encryption)
                {
                    return EncryptionMethodType.Unknown;
                }

                ICWPAEncryption wpaEncryption = _vciConfiguration.NetworkEncryption as ICWPAEncryption;
                if (wpaEncryption == null)
                {
                    return EncryptionMethodType.Unknown;
                }

                switch (wpaEncryption.GroupEncryption)
                {
                    case ICWPAEncryption.EncryptionType.TKIP:
                        return EncryptionMethodType.TKIP;

                    case ICWPAEncryption.EncryptionType.AES:
                        return EncryptionMethodType.AES;

                    default:
                        return EncryptionMethodType.Unknown;
                }
            }
            set
            {
                // Veto setter if encryption mode is not WPA or WPa2
                if (EncryptionMode != EncryptionModeType.WPAEncryption && EncryptionMode != EncryptionModeType.WPA2Encryption)
                {
                    return;
                }

                // With no configuration, EncryptionMode reads UnknownEncryption and the setter
                // returns before this dereference. A WPA-mode object without ICWPAEncryption drops
                // the value without any signal.
                var wpaEncryption = _vciConfiguration.NetworkEncryption as ICWPAEncryption;
                if (wpaEncryption == null)
                {
                    return;
                }

                EncryptionMethodType encryptionMethod = value;
                switch (encryptionMethod)
                {
                    case EncryptionMethodType.TKIP:
                        wpaEncryption.SetGroupEncryption(ICWPAEncryption.EncryptionType.TKIP);
                        break;

                    case EncryptionMethodType.AES:
                        wpaEncryption.SetGroupEncryption(ICWPAEncryption.EncryptionType.AES);
                        break;

                    default:
                        wpaEncryption.SetGroupEncryption(ICWPAEncryption.EncryptionType.Unknown);
                        break;
                }
            }
        }

        public EncryptionMethodType PairwiseEncryption
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return EncryptionMethodType.Unknown;
                }

                if (EncryptionMode != EncryptionModeType.WPAEncryption && EncryptionMode != EncryptionModeType.WPA2Encryption)
                {
                    return EncryptionMethodType.Unknown;
                }

                // Mirrors GroupEncryption for the pairwise cipher, with the same mode and
                // interface checks.
                ICWPAEncryption wpaEncryption = _vciConfiguration.NetworkEncryption as ICWPAEncryption;
                if (wpaEncryption == null)
                {
                    return EncryptionMethodType.Unknown;
                }

                switch (wpaEncryption.PairwiseEncryption)
                {
                    case ICWPAEncryption.EncryptionType.TKIP:
                        return EncryptionMethodType.TKIP;

                    case ICWPAEncryption.EncryptionType.AES:
                        return EncryptionMethodType.AES;

                    default:
                        return EncryptionMethodType.Unknown;
                }
            }
            set
            {
                // Veto setter if encryption mode is not WPA or WPa2
                if (EncryptionMode != EncryptionModeType.WPAEncryption && EncryptionMode != EncryptionModeType.WPA2Encryption)
                {
                    return;
                }

                // Mirrors the GroupEncryption setter: the value is dropped outside WPA and WPA2,
                // or without an ICWPAEncryption object.
                var wpaEncryption = _vciConfiguration.NetworkEncryption as ICWPAEncryption;
                if (wpaEncryption == null)
                {
                    return;
                }

                EncryptionMethodType encryptionMethod = value;
                switch (encryptionMethod)
                {
                    case EncryptionMethodType.TKIP:
                        wpaEncryption.SetPairwiseEncryption(ICWPAEncryption.EncryptionType.TKIP);
                        break;

                    case EncryptionMethodType.AES:
                        wpaEncryption.SetPairwiseEncryption(ICWPAEncryption.EncryptionType.AES);
                        break;

                    default:
                        wpaEncryption.SetPairwiseEncryption(ICWPAEncryption.EncryptionType.Unknown);
                        break;
                }
            }
        }

        /// <summary>
        /// Gates only the key-writing block of WriteVCIConfigurationData. IsValid checks the key
        /// entries of the selected EncryptionMode whatever this flag holds.
        /// </summary>
        public bool ChangeEncryptionKeys { get; set; }

        /// <summary>
        /// Input to both key generators. It has no entry in the property table and is never
        /// validated.
        /// </summary>
        public string PassPhrase { get; set; }

        public string WEP1
        {
            get
            {
                // Returns null unless the current encryption object is a WEP one. Otherwise it
                // returns the stored entry, which holds only values set through this property.
                if (_vciConfiguration == null || GetWEPEncryption() == null)
                {
                    return null;
                }

                return _properties[Utils.GetPropertyName((() => WEP1))].Value;
            }
            // Setting only stores and validates. The key reaches the device through
            // WriteVCIConfigurationData when ChangeEncryptionKeys is true, and WEP2 to WEP4 follow
            // the same pattern.
            set
            {
                ValidatableProperty property = _properties[Utils.GetPropertyName((() => WEP1))];
                property.Value = value;
                Validate(property.Name);
            }
        }

        public string WEP2
        {
            get
            {
                if (_vciConfiguration == null || GetWEPEncryption() == null)
                {
                    return null;
                }

                return _properties[Utils.GetPropertyName((() => WEP2))].Value;
            }
            set
            {
                ValidatableProperty property = _properties[Utils.GetPropertyName((() => WEP2))];
                property.Value = value;
                Validate(property.Name);
            }
        }

        public string WEP3
        {
            get
            {
                if (_vciConfiguration == null || GetWEPEncryption() == null)
                {
                    return null;
                }

                return _properties[Utils.GetPropertyName((() => WEP3))].Value;
            }
            set
            {
                ValidatableProperty property = _properties[Utils.GetPropertyName((() => WEP3))];
                property.Value = value;
                Validate(property.Name);
            }
        }

        public string WEP4
        {
            get
            {
                if (_vciConfiguration == null || GetWEPEncryption() == null)
                {
                    return null;
                }

                return _properties[Utils.GetPropertyName((() => WEP4))].Value;
            }
            set
            {
                ValidatableProperty property = _properties[Utils.GetPropertyName((() => WEP4))];
                property.Value = value;
                Validate(property.Name);
            }
        }

        /// <summary>
        /// Reads -1 when there is no configuration or no WEP object. The setter calls
        /// GetWEPEncryption directly, so it needs WEP encryption to be selected.
        /// </summary>
        public int WEPActiveKey
        {
            get
            {
                if (_vciConfiguration == null || GetWEPEncryption() == null)
                {
                    return -1;
                }

                return GetWEPEncryption().ActiveKey;
            }
            set { GetWEPEncryption().SetActiveKey(value); }
        }

        public AuthenticationType WEPAuthentication
        {
            get
            {
                if (_vciConfiguration == null || GetWEPEncryption() == null)
                {
                    return AuthenticationType.WEPOpenSystem;
                }

                // Only SharedKey maps to WEPSharedKey; Open and Unknown both read as
                // WEPOpenSystem.
                ICWEPEncryption.AuthenticationType authType = GetWEPEncryption().Authentication;
                if (authType == ICWEPEncryption.AuthenticationType.SharedKey)
                {
                    return AuthenticationType.WEPSharedKey;
                }

                return AuthenticationType.WEPOpenSystem;
            }
            set
            {
                GetWEPEncryption().SetAuthentication(value == AuthenticationType.WEPSharedKey
                                                         ? ICWEPEncryption.AuthenticationType.SharedKey
                                                         : ICWEPEncryption.AuthenticationType.Open);
            }
        }

        public string WPA
        {
            get
            {
                if (_vciConfiguration == null || GetWPAEncryption() == null)
                {
                    return null;
                }

                return _properties[Utils.GetPropertyName((() => WPA))].Value;
            }
            set
            {
                ValidatableProperty property = _properties[Utils.GetPropertyName((() => WPA))];
                property.Value = value;

                if (!Validate(property.Name))
                {
                    return;
                }

                // A valid WPA key is written to the encryption object at once, with the same
                // result handling as VCIName. WriteVCIConfigurationData writes it again in WPA
                // mode when ChangeEncryptionKeys is true.
                ScommHResult result = GetWPAEncryption().SetEncryptionKey(value);

                property.HasSaveError = !(result == ScommHResult.SN_OK);

                if (result == ScommHResult.EN_NOTIMPL)
                {
                    property.HasSaveError = true;
                }
                else if (result != ScommHResult.SN_OK)
                {
                    Log.WriteErrorLogEvent("Error in call to SCOMM trying to set the '" + property.Name + "' configuration property. Error code returned: " + result);
                }
            }
        }

        public string WPA2
        {
            get
            {
                if (_vciConfiguration == null || GetWPAEncryption() == null)
                {
                    return null;
                }

                return _properties[Utils.GetPropertyName((() => WPA2))].Value;
            }
            // Only stores and validates. The key is written in the WPA2 branch of
            // WriteVCIConfigurationData.
            set
            {
                ValidatableProperty property = _properties[Utils.GetPropertyName((() => WPA2))];
                property.Value = value;
                Validate(property.Name);
            }
        }

        /// <summary>
        /// This flag and the three below each call the EncryptionMode getter, which rereads the
        /// device mode and updates the WEP validator's width.
        /// </summary>
        public bool IsWEPEncryption
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return false;
                }

                if (EncryptionMode != EncryptionModeType.WEP64Encryption
                    && EncryptionMode != EncryptionModeType.WEP128Encryption)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// True only for WEP128. WEP64 reads false, as does a wrapper with no configuration.
        /// </summary>
        public bool IsWEP128Encryption
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return false;
                }

                return EncryptionMode == EncryptionModeType.WEP128Encryption;
            }
        }

        public bool IsWPAEncryption
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return false;
                }

                if (EncryptionMode != EncryptionModeType.WPAEncryption)
                {
                    return false;
                }

                return true;
            }
        }

        public bool IsWPA2Encryption
        {
            get
            {
                if (_vciConfiguration == null)
                {
                    return false;
                }

                if (EncryptionMode != EncryptionModeType.WPA2Encryption)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// The as-casts return null when the encryption object lacks the interface. Both
        /// dereference _vciConfiguration, so the getters in this class test it for null first.
        /// </summary>
        public ICWEPEncryption GetWEPEncryption()
        {
            return _vciConfiguration.NetworkEncryption as ICWEPEncryption;
        }

        public ICWPAEncryption GetWPAEncryption()
        {
            return _vciConfiguration.NetworkEncryption as ICWPAEncryption;
        }

        /// <summary>
        /// The return value reports whether WEP is selected, not whether generation succeeded. A
        /// failed generation still returns true after the keys are emptied.
        /// </summary>
        public bool GenerateWEPKeysFromPassphrase()
        {
            if (!IsWEPEncryption)
            {
                return false;
            }

            string key1;
            string key2;
            string key3;
            string key4;
            string key128;

            bool success = ScommManager.Instance.GenerateWEPEncryptionKeys(PassPhrase, out key1, out key2, out key3, out key4, out key128);

            // empty keys unless scomm actually generate them
            if (!success)
            {
                // Cleared so that the setters below receive empty strings rather than whatever the
                // failed call left in the out parameters. The empty keys are then validated like
                // any other entry.
                key1 = string.Empty;
                key2 = string.Empty;
                key3 = string.Empty;
                key4 = string.Empty;
                key128 = string.Empty;
            }

            // WEP64 takes four distinct keys, while WEP128 puts the single key128 into all four
            // slots. Each assignment runs a WEPn setter, so each key is validated with the
            // IsWEP128 width that this EncryptionMode read has just set.
            switch(EncryptionMode)
            {
                case EncryptionModeType.WEP64Encryption:
                    WEP1 = key1;
                    WEP2 = key2;
                    WEP3 = key3;
                    WEP4 = key4;
                    break;
                case EncryptionModeType.WEP128Encryption:
                    WEP1 = key128;
                    WEP2 = key128;
                    WEP3 = key128;
                    WEP4 = key128;
                    break;
            }

            return true;
        }

        public bool GenerateWPAKeyFromPassphrase()
        {
            string wpaKey;
            // Uses PassPhrase together with the current SSID. On failure, both keys keep their old
            // values and false is returned. On success, the same key goes to WPA, which writes to
            // the encryption object when valid, and to WPA2, which is only stored.
            bool success = ScommManager.Instance.GenerateWPAEncryptionKeys(PassPhrase, SSID, out wpaKey);
            if (!success)
            {
                return false;
            }

            WPA = wpaKey;
            WPA2 = wpaKey;

            return true;
        }


        /// <summary>
        /// Write-only switch on both shared key validators, so it affects WEP1 to WEP4, WPA and
        /// WPA2 together. The override stays until it is set to false again.
        /// </summary>
        public bool SkipEncryptionKeyValidation
        {
            set
            {
                _wepValidator.OverrideValidationAndAlwaysReturnTrue = value;
                _wpaValidator.OverrideValidationAndAlwaysReturnTrue = value;
            }
        }

        /// <summary>
        /// Removes the name and raises the event only when the name was present, so repeated calls
        /// for a valid property raise nothing.
        /// </summary>
        private void PropertyValid(string propertyName)
        {
            if (_invalidPropertyValues.ContainsKey(propertyName))
            {
                _invalidPropertyValues.Remove(propertyName);

                if (OnValidationErrorsUpdated != null)
                {
                    OnValidationErrorsUpdated((uint)_invalidPropertyValues.Count);
                }
            }
        }

        /// <summary>
        /// Records the first rejected value for each name and raises the event on that first
        /// record. Whether the name is new or a duplicate, every call ends by throwing
        /// VCIConfigValidationException.
        /// </summary>
        private void PropertyInvalid(string propertyName, object value)
        {
            if (!_invalidPropertyValues.ContainsKey(propertyName))
            {
                _invalidPropertyValues.Add(propertyName, value);

                if (OnValidationErrorsUpdated != null)
                {
                    OnValidationErrorsUpdated((uint)_invalidPropertyValues.Count);
                }
            }

            throw new VCIConfigValidationException();
        }


        /// <summary>
        /// Returns the validator's verdict, where true means the value passed, and stores the
        /// inverse in HasValidationError. An unknown name returns false without touching any entry.
        /// A null validator clears HasValidationError but still returns false, so setters that gate
        /// on it skip their device write. Example: a rejected VCIName gives false,
        /// HasValidationError becomes true, and SetDeviceName is not called.
        /// </summary>
        private bool Validate(string propertyName)
        {
            if (!_properties.ContainsKey(propertyName))
            {
                return false;
            }

            var validator = _properties[propertyName].Validator;

            if (validator == null)
            {
                _properties[propertyName].HasValidationError = false;
                return false;
            }

            var hasValidationError = validator.Validate(_properties[propertyName].Value);
            _properties[propertyName].HasValidationError = !hasValidationError;

            return hasValidationError;
        }

        public string OriginalConfigurationPassword { get; set; }

        /// <summary>
        /// Every lookup reruns Validate, so reading the indexer also refreshes HasValidationError.
        /// Names outside the table, such as Channel, always get an empty string, meaning no error.
        /// A failure gets one fixed message without any detail from the validator.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                string text = string.Empty;

                if (_properties.ContainsKey(propertyName))
                {
                    var validate = Validate(propertyName);

                    if (!validate)
                    {
                        text = "String validation error";
                    }
                }

                return text;
            }
        }

        /// <summary>
        /// The object-level error is always empty; per-field errors come only from the indexer.
        /// </summary>
        public string Error
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Checks only the fields in use: the passwords when ChangeConfigPassword is set, the VCI
        /// password when protected, the IP fields for static assignment, and the keys of the
        /// selected encryption mode. Calling PasswordProtected and EncryptionMode here brings their
        /// getters' side effects with it.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (!_properties["SSID"].IsValid ||
                    !_properties["VCIName"].IsValid)
                {
                    return false;
                }

                if (ChangeConfigPassword)
                {
                    if (!_properties["ConfigurationPassword"].IsValid ||
                        !_properties["ConfigurationPasswordRepeat"].IsValid)
                    {
                        return false;
                    }
                }

                if (PasswordProtected)
                {
                    if (!_properties["VCIPassword"].IsValid)
                    {
                        return false;
                    }
                }

                if (IPAssignment == IPAssignmentType.Static)
                {
                    if (!_properties["IPAddress"].IsValid ||
                        !_properties["IPNetmask"].IsValid ||
                        !_properties["IPGateway"].IsValid)
                    {
                        return false;
                    }
                }

                // Example: in WPA2 mode an invalid WPA entry still passes, because only WPA2 is
                // checked. Open and UnknownEncryption need no key.
                switch (EncryptionMode)
                {
                    case EncryptionModeType.WEP64Encryption:
                    case EncryptionModeType.WEP128Encryption:
                        return _properties["WEP1"].IsValid &&
                               _properties["WEP2"].IsValid &&
                               _properties["WEP3"].IsValid &&
                               _properties["WEP4"].IsValid;
                    case EncryptionModeType.WPAEncryption:
                        return _properties["WPA"].IsValid;
                    case EncryptionModeType.WPA2Encryption:
                        return _properties["WPA2"].IsValid;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Returns ConfigurationPassword through its getter, so if no entry is set yet, the call
        /// seeds it from the device.
        /// </summary>
        public string GetString()
        {
            return ConfigurationPassword;
        }      
    }
}
