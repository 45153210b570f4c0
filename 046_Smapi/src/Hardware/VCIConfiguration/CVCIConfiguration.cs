/*
 * Holds one device's network and access settings in private fields, converts them to and from an
 * XML document through XmlHandler, and exposes them as read-only properties paired with validating
 * Set methods. LoadFromString reads the settings in a fixed order and stops at the first missing
 * or unrecognized value. WriteToXml emits the same tokens plus some fixed extra sections. Network
 * encryption is handled by a separate encryption object, chosen by mode, which reads and writes
 * its own part of the same document. Several setters check their input against other fields
 * (access level, protection flag, regulatory domain), so the order of Set calls matters.
 */
namespace Smapi.Hardware.VCIConfiguration
{
    using System;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;
    using Smapi.Utils;
    using Smapi.Errors;
    

    /// <summary>
    /// The class, CVCIConfiguration, holds the VCI configuration(setting)
    /// parameters.
    /// </summary>
    internal class CVCIConfiguration : ICVCIConfiguration, IDisposable
    {
        /// <summary>
        /// Format version and product family are taken verbatim from the document on load and
        /// written back unchanged; no setter exists for either, so only LoadFromString changes
        /// them.
        /// </summary>
        private string _formatVersion;
        private string _deviceProductFamily;
        /// <summary>
        /// The access level in effect when SetAccessibilityPassword is called decides whether an
        /// empty password is allowed.
        /// </summary>
        private ICVCIConfiguration.AccessibilityEnum _accessibility;
        private string _accessibilityPassword;
        /// <summary>
        /// The protection flag in effect when SetConfigurationPassword is called decides whether an
        /// empty password is allowed.
        /// </summary>
        private bool _configurationProtection;
        private string _configurationPassword;
        /// <summary>
        /// SetSsid limits this to 1 to 32 characters, while LoadFromString stores whatever the
        /// document holds.
        /// </summary>
        private string _ssid;
        private ICVCIConfiguration.OperationModeEnum _operationMode;
        private bool _searchAllChannels;
        /// <summary>
        /// The allowed range for the channel, 1 to 13 or 1 to 11, depends on _regulatoryDomain at
        /// the time SetChannel is called.
        /// </summary>
        private int _channel;
        private string _deviceName;
        private ICVCIConfiguration.AddressTypeEnum _addressType;
        /// <summary>
        /// Address, netmask and gateway are read and written only when _addressType is Static; with
        /// DHCP they keep whatever value they had before.
        /// </summary>
        private string _deviceIpAddress;
        private string _deviceNetmask;
        private string _deviceGateway;
        /// <summary>
        /// A concrete encryption object whose class corresponds to its EncryptionMode;
        /// LoadFromString and SetNetworkEncryption replace it as a whole rather than changing it.
        /// </summary>
        private ICNetworkEncryption _networkEncryption;
        private ICVCIConfiguration.RegulatoryDomainEnum _regulatoryDomain;

        /// <summary>
        /// The defaults pass the class's own rules: channel 1 lies inside the range of every
        /// regulatory domain, and starting with an open encryption object means _networkEncryption
        /// is non-null from construction on, which WriteToXml and ToString rely on.
        /// </summary>
        public CVCIConfiguration()
        {
            _formatVersion = String.Empty;
            _deviceProductFamily = String.Empty;
            _accessibility = ICVCIConfiguration.AccessibilityEnum.Public;
            _accessibilityPassword = String.Empty;
            _configurationProtection = false;
            _configurationPassword = String.Empty;
            _ssid = "SSID";
            _operationMode = ICVCIConfiguration.OperationModeEnum.AdHoc;
            _searchAllChannels = true;
            _channel = 1;
            _deviceName = "DeviceName";
            _addressType = ICVCIConfiguration.AddressTypeEnum.Static;
            _deviceIpAddress = "169.254.0.10";
            _deviceNetmask = "255.255.0.0";
            _deviceGateway = "169.254.0.1";
            _regulatoryDomain = ICVCIConfiguration.RegulatoryDomainEnum.Europe;

            _networkEncryption = new COpenEncryption();
        }

        #region IVCIConfiguration

        /// <summary>
        /// Parses the text as XML and copies each setting into the fields, returning true only when
        /// every required element and attribute is present and recognized. Fields are assigned as
        /// they are read, so a false result can leave earlier fields updated and later ones
        /// unchanged. For example, a document with a valid SSID but an unknown operation_mode
        /// stores the new SSID and then returns false. Malformed XML or a non-numeric channel
        /// throws inside the try, and the catch turns that into false.
        /// </summary>
        public bool LoadFromString(String vciConfiguration)
        {
            // return value as per you code logic!
            bool boolRetVal = false;

            try
            {
                XmlHandler xmlRead = new XmlHandler();
                // LoadXml throws on malformed text; the catch at the end converts that into a
                // false return.
                xmlRead.Document.LoadXml(vciConfiguration);

                // GetNode and GetAttribute take slash-separated paths from the root element; a
                // null result means the item is missing, and the load fails at once.
                XmlNode Version = xmlRead.GetNode("KVASER/VERSION");
                if(Version == null)
                {
                    return boolRetVal;
                }
                _formatVersion = Version.InnerText;

                XmlNode Product = xmlRead.GetNode("KVASER/PRODUCTFAMILY");
                if (Product == null)
                {
                    return boolRetVal;
                }
                _deviceProductFamily = Product.InnerText;

                // The level attribute is compared case-sensitively, and a value outside the three
                // tokens is not an error: the current accessibility is kept and parsing continues.
                XmlAttribute xmlDeviceAccessLevel = xmlRead.GetAttribute("KVASER/DEVICE_ACCESS", "level");
                if (xmlDeviceAccessLevel == null)
                {
                    return boolRetVal;
                }
                if (xmlDeviceAccessLevel.Value == "PUBLIC")
                {
                    _accessibility = ICVCIConfiguration.AccessibilityEnum.Public;
                }
                else if (xmlDeviceAccessLevel.Value == "PROTECTED")
                {
                    _accessibility = ICVCIConfiguration.AccessibilityEnum.Protected;
                }
                else if (xmlDeviceAccessLevel.Value == "PRIVATE")
                {
                    _accessibility = ICVCIConfiguration.AccessibilityEnum.Private;
                }

                // The password is stored as-is, without the length and character checks that
                // SetAccessibilityPassword applies; the configuration password, SSID and device
                // name below are likewise taken unchecked.
                XmlAttribute xmlDeviceAccessPassword = xmlRead.GetAttribute("KVASER/DEVICE_ACCESS", "password");
                if (xmlDeviceAccessPassword == null)
                {
                    return boolRetVal;
                }
                _accessibilityPassword = xmlDeviceAccessPassword.Value;

                XmlAttribute xmlConfigurationProtection = xmlRead.GetAttribute("KVASER/CONFIG_PROTECTION", "protected");
                if (xmlConfigurationProtection == null)
                {
                    return boolRetVal;
                }
                // Yes/no attributes are compared after ToUpper, so "yes", "Yes" and "YES" all set
                // the flag; any other text fails the load.
                if (xmlConfigurationProtection.Value.ToUpper() == "YES")
                {
                    _configurationProtection = true;
                }
                else if (xmlConfigurationProtection.Value.ToUpper() == "NO")
                {
                    _configurationProtection = false;
                }
                else
                {
                    return boolRetVal;
                }

                XmlAttribute xmlNetworkConfigurationPassword = xmlRead.GetAttribute("KVASER/CONFIG_PROTECTION", "password");
                if (xmlNetworkConfigurationPassword == null)
                {
                    return boolRetVal;
                }
                _configurationPassword = xmlNetworkConfigurationPassword.Value;

                XmlAttribute xmlSsid = xmlRead.GetAttribute("KVASER/NETWORK", "ssid");
                if (xmlSsid == null)
                {
                    return boolRetVal;
                }
                _ssid = xmlSsid.Value;

                XmlAttribute xmlOperationMode = xmlRead.GetAttribute("KVASER/NETWORK", "operation_mode");
                if (xmlOperationMode == null)
                {
                    return boolRetVal;
                }
                // Operation mode, address type, encryption mode and regulatory domain are matched
                // against fixed upper-case tokens after ToUpper, and an unknown token fails the
                // load, unlike the access level above.
                if (xmlOperationMode.Value.ToUpper() == "INFRASTRUCTURE")
                {
                    _operationMode = ICVCIConfiguration.OperationModeEnum.Infrastructure;
                }
                else if (xmlOperationMode.Value.ToUpper() == "ADHOC")
                {
                    _operationMode = ICVCIConfiguration.OperationModeEnum.AdHoc;
                }
                else
                {
                    return boolRetVal;
                }

                XmlAttribute xmlSearchAllChannels = xmlRead.GetAttribute("KVASER/NETWORK", "search_all_channels");
                if (xmlSearchAllChannels == null)
                {
                    return boolRetVal;
                }
                if (xmlSearchAllChannels.Value.ToUpper() == "YES")
                {
                    _searchAllChannels = true;
                }
                else if (xmlSearchAllChannels.Value.ToUpper() == "NO")
                {
                    _searchAllChannels = false;
                }
                else
                {
                    return boolRetVal;
                }

                XmlAttribute xmlChannel = xmlRead.GetAttribute("KVASER/NETWORK", "channel");
                if (xmlChannel == null)
                {
                    return boolRetVal;
                }
                // Convert.ToInt32 throws on non-numeric text, which the catch turns into false; a
                // numeric value is stored without the regulatory-domain range check that
                // SetChannel makes.
                _channel = Convert.ToInt32(xmlChannel.Value);

                XmlAttribute xmlDeviceName = xmlRead.GetAttribute("KVASER/NETWORK", "device_name");
                if (xmlDeviceName == null)
                {
                    return boolRetVal;
                }
                _deviceName = xmlDeviceName.Value;

                XmlAttribute xmlAddressType = xmlRead.GetAttribute("KVASER/NETWORK", "address_type");
                if (xmlAddressType == null)
                {
                    return boolRetVal;
                }
                if (xmlAddressType.Value.ToUpper() == "DHCP")
                {
                    _addressType = ICVCIConfiguration.AddressTypeEnum.DHCP;
                }
                else if (xmlAddressType.Value.ToUpper() == "STATIC")
                {
                    _addressType = ICVCIConfiguration.AddressTypeEnum.Static;
                }
                else
                {
                    return boolRetVal;
                }

                // Address, gateway and netmask are required only for Static; a DHCP document may
                // omit them and leaves the stored values untouched, and WriteToXml then skips them
                // too.
                if (_addressType == ICVCIConfiguration.AddressTypeEnum.Static)
                {
                    XmlAttribute xmlDeviceIpAddress = xmlRead.GetAttribute("KVASER/NETWORK", "device_ip_addr");
                    if (xmlDeviceIpAddress == null)
                    {
                        return boolRetVal;
                    }
                    _deviceIpAddress = xmlDeviceIpAddress.Value;

                    XmlAttribute xmlDeviceGateway = xmlRead.GetAttribute("KVASER/NETWORK", "device_gateway");
                    if (xmlDeviceGateway == null)
                    {
                        return boolRetVal;
                    }
                    _deviceGateway = xmlDeviceGateway.Value;

                    XmlAttribute xmlDeviceNetmask = xmlRead.GetAttribute("KVASER/NETWORK", "device_netmask");
                    if (xmlDeviceNetmask == null)
                    {
                        return boolRetVal;
                    }
                    _deviceNetmask = xmlDeviceNetmask.Value;
                }

                XmlAttribute xmlEncryptionMode = xmlRead.GetAttribute("KVASER/NETWORK_SECURITY", "encryption_mode");
                if (xmlEncryptionMode == null)
                {
                    return boolRetVal;
                }
                // The mode token picks the concrete encryption class, which then reads its own
                // attributes from the same handler. The new object replaces _networkEncryption
                // only after its LoadFromString succeeds, so a failed encryption read keeps the
                // previous object.
                if (xmlEncryptionMode.Value.ToUpper() == "WPA" || xmlEncryptionMode.Value.ToUpper() == "WPA2")
                {
                    CWPABaseEncryption networkEncryption = null;
                    if (xmlEncryptionMode.Value.ToUpper() == "WPA")
                    {
                        networkEncryption = new CWPAEncryption();
                    }
                    else if (xmlEncryptionMode.Value.ToUpper() == "WPA2")
                    {
                        networkEncryption = new CWPA2Encryption();
                    }
                    else
                    {
                        return boolRetVal;
                    }
                    if (!networkEncryption.LoadFromString(xmlRead))
                    {
                        return boolRetVal;
                    }
                    _networkEncryption = networkEncryption;
                }
                else if (xmlEncryptionMode.Value.ToUpper() == "WEP64" || xmlEncryptionMode.Value.ToUpper() == "WEP128")
                {
                    CWEPBaseEncryption networkEncryption = null;
                    if (xmlEncryptionMode.Value.ToUpper() == "WEP64")
                    {
                        networkEncryption = new CWEP64Encryption();
                    }
                    else if (xmlEncryptionMode.Value.ToUpper() == "WEP128")
                    {
                        networkEncryption = new CWEP128Encryption();
                    }
                    else
                    {
                        return boolRetVal;
                    }
                    if (!networkEncryption.LoadFromString(xmlRead))
                    {
                        return boolRetVal;
                    }
                    _networkEncryption = networkEncryption;
                }
                else if (xmlEncryptionMode.Value.ToUpper() == "OPEN")
                {
                    // Open needs no further attributes, so a new open object is assigned directly.
                    _networkEncryption = new COpenEncryption();
                }
                else
                {
                    return boolRetVal;
                }

                // The regulatory-domain tokens are the same strings WriteToXml emits; the domain
                // is stored without rechecking the channel already loaded against it.
                XmlAttribute xmlRegularyDomain = xmlRead.GetAttribute("KVASER/REGION_SETTINGS", "regulatory_domain");
                if (xmlRegularyDomain == null)
                {
                    return boolRetVal;
                }
                if (xmlRegularyDomain.Value.ToUpper() == "WORLD")
                {
                    _regulatoryDomain = ICVCIConfiguration.RegulatoryDomainEnum.World;
                }
                else if (xmlRegularyDomain.Value.ToUpper() == "EUROPE_ETSI")
                {
                    // This token maps to Europe, which is also the constructor default.
                    _regulatoryDomain = ICVCIConfiguration.RegulatoryDomainEnum.Europe;
                }
                else if (xmlRegularyDomain.Value.ToUpper() == "NORTH_AMERICA_FCC")
                {
                    _regulatoryDomain = ICVCIConfiguration.RegulatoryDomainEnum.NorthAmerica;
                }
                else if (xmlRegularyDomain.Value.ToUpper() == "JAPAN_TELEC")
                {
                    _regulatoryDomain = ICVCIConfiguration.RegulatoryDomainEnum.Japan;
                }
                else if (xmlRegularyDomain.Value.ToUpper() == "CHINA_MII")
                {
                    _regulatoryDomain = ICVCIConfiguration.RegulatoryDomainEnum.China;
                }
                else
                {
                    return boolRetVal;
                }

                // Reached only after every check above has passed.
                boolRetVal = true;
            }
            catch(Exception)
            {
                boolRetVal = false;
            }

            return boolRetVal;
        }

        /// <summary>
        /// Builds a new document from the fields and returns its text through the out parameter.
        /// The out value is set to empty first, so any false return leaves it empty, whether it
        /// comes from an unknown enum value, a failing encryption writer or a caught exception. The
        /// element tokens match what LoadFromString accepts, so a written string can be loaded
        /// back. The port, traffic-encryption and web-server sections hold fixed values that
        /// LoadFromString does not read.
        /// </summary>
        public bool WriteToXml(out String vciConfigurationAsString)
        {
            // return value as per your code logic
            bool boolRetVal = true;

            // Declare variables:
            XmlHandler xmlWrite = null;

            // These locals only carry a token just before it is passed to CreateAttribute; the two
            // yes/no strings are each used by a separate branch.
            string xmlResponseConfirmation = null;
            string xmlSearchAllChannels = null;
            string xmlAddressType = null;
            string xmlRegularyDomain = null;

            // There is one typed reference per encryption branch; only the branch matching the
            // current mode assigns and uses its reference.
            CWPABaseEncryption wpaNetworkEncryption = null;
            CWPABaseEncryption wpa2NetworkEncryption = null;
            CWEPBaseEncryption Weo64NetworkEncryption = null;
            CWEPBaseEncryption Weop128NetworkEncryption = null;

            vciConfigurationAsString = String.Empty;

            try
            {
                // A new handler is created on every call, so nodes from an earlier write are not
                // reused.
                xmlWrite = new XmlHandler();

                // Create the root element, <KVASER> node:
                xmlWrite.CreateNode("KVASER");

                // Create the versionnumber element:
                xmlWrite.CreateNode("KVASER/VERSION", _formatVersion);

                // Create the product name element:
                xmlWrite.CreateNode("KVASER/PRODUCTFAMILY", _deviceProductFamily);

                // Create the accessibility elements:
                xmlWrite.CreateNode("KVASER/DEVICE_ACCESS");
                // The default branches of these switches catch enum values outside the declared
                // members, such as a value cast from an integer, and end the write with false.
                switch (_accessibility)
                {
                    case ICVCIConfiguration.AccessibilityEnum.Public:
                        xmlWrite.CreateAttribute("KVASER/DEVICE_ACCESS", "level", "PUBLIC");
                        break;
                    case ICVCIConfiguration.AccessibilityEnum.Protected:
                        xmlWrite.CreateAttribute("KVASER/DEVICE_ACCESS", "level", "PROTECTED");
                        break;
                    case ICVCIConfiguration.AccessibilityEnum.Private:
                        xmlWrite.CreateAttribute("KVASER/DEVICE_ACCESS", "level", "PRIVATE");
                        break;
                    default:
                        return false;
                }

                // Create the attribute for accessibility password.
                xmlWrite.CreateAttribute("KVASER/DEVICE_ACCESS", "password", _accessibilityPassword);

                // Create the configuration protection elements:
                xmlWrite.CreateNode("KVASER/CONFIG_PROTECTION");
                // The flag is written as the YES/NO pair that LoadFromString compares
                // case-insensitively.
                if (_configurationProtection == true)
                {
                    xmlWrite.CreateAttribute("KVASER/CONFIG_PROTECTION", "protected", "YES");
                }
                else if (_configurationProtection == false)
                {
                    xmlWrite.CreateAttribute("KVASER/CONFIG_PROTECTION", "protected", "NO");
                }

                // Create the attribute for config protection password
                xmlWrite.CreateAttribute("KVASER/CONFIG_PROTECTION", "password", _configurationPassword);

                // Create the network node:
                xmlWrite.CreateNode("KVASER/NETWORK");

                // Create the SSID attribute:
                xmlWrite.CreateAttribute("KVASER/NETWORK", "ssid", _ssid);

                // Create the operation mode attribute:
                switch (_operationMode)
                {
                    case ICVCIConfiguration.OperationModeEnum.Infrastructure:
                        xmlWrite.CreateAttribute("KVASER/NETWORK", "operation_mode", "INFRASTRUCTURE");
                        break;
                    case ICVCIConfiguration.OperationModeEnum.AdHoc:
                        xmlWrite.CreateAttribute("KVASER/NETWORK", "operation_mode", "ADHOC");
                        break;
                    default:
                        return false;
                }

                // Create the channel attribute:
                xmlWrite.CreateAttribute("KVASER/NETWORK", "channel", _channel.ToString());

                // Create the search all channel attribute:
                if (_searchAllChannels == true)
                {
                    // Either branch writes the same attribute; only the local that holds the token
                    // differs.
                    xmlResponseConfirmation = "YES";
                    xmlWrite.CreateAttribute("KVASER/NETWORK", "search_all_channels", xmlResponseConfirmation);
                }
                else
                {
                    xmlSearchAllChannels = "NO";
                    xmlWrite.CreateAttribute("KVASER/NETWORK", "search_all_channels", xmlSearchAllChannels);
                }

                // Create the device name attribute:
                xmlWrite.CreateAttribute("KVASER/NETWORK", "device_name", _deviceName);

                // Create the address type attribute:
                switch (_addressType)
                {
                    case ICVCIConfiguration.AddressTypeEnum.Static:
                        xmlAddressType = "STATIC";
                        xmlWrite.CreateAttribute("KVASER/NETWORK", "address_type", xmlAddressType);
                        break;
                    case ICVCIConfiguration.AddressTypeEnum.DHCP:
                        xmlAddressType = "DHCP";
                        xmlWrite.CreateAttribute("KVASER/NETWORK", "address_type", xmlAddressType);
                        break;
                    default:
                        return false;
                }

                // The addresses are written only for Static, matching LoadFromString, which
                // requires them only in that case.
                if (_addressType == ICVCIConfiguration.AddressTypeEnum.Static)
                {
                    // Create the device IP-address attribute:
                    xmlWrite.CreateAttribute("KVASER/NETWORK", "device_ip_addr", _deviceIpAddress);

                    // Create the device netmask attribute:
                    xmlWrite.CreateAttribute("KVASER/NETWORK", "device_netmask", _deviceNetmask);

                    // Create the device gateway attribute:
                    xmlWrite.CreateAttribute("KVASER/NETWORK", "device_gateway", _deviceGateway);
                }

                // Create the TCP port attribute:
                xmlWrite.CreateAttribute("KVASER/NETWORK", "port", "11416");
                
                // Create the network security elements:
                xmlWrite.CreateNode("KVASER/NETWORK_SECURITY");
                // The mode reported by the current object selects both the token and the downcast,
                // and the object then appends its own attributes to the same handler. If the
                // object's class does not derive from the class named in the as-cast, the cast
                // yields null, the call throws, and the catch returns false.
                if (_networkEncryption.EncryptionMode == ICNetworkEncryption.EncryptionModeEnum.Open)
                {
                    // Create the encryption type attribute:
                    xmlWrite.CreateAttribute("KVASER/NETWORK_SECURITY", "encryption_mode", "OPEN");
                }
                else if (_networkEncryption.EncryptionMode == ICNetworkEncryption.EncryptionModeEnum.WPA)
                {
                    // Create the encryption type attribute:
                    xmlWrite.CreateAttribute("KVASER/NETWORK_SECURITY", "encryption_mode", "WPA");
                    wpaNetworkEncryption = _networkEncryption as CWPABaseEncryption;
                    if (wpaNetworkEncryption.WriteToXml(xmlWrite) == false)
                    {
                        return false;
                    }

                }
                else if (_networkEncryption.EncryptionMode == ICNetworkEncryption.EncryptionModeEnum.WPA2)
                {
                    // Create the encryption type attribute:
                    xmlWrite.CreateAttribute("KVASER/NETWORK_SECURITY", "encryption_mode", "WPA2");
                    wpa2NetworkEncryption = _networkEncryption as CWPABaseEncryption;
                    if (wpa2NetworkEncryption.WriteToXml(xmlWrite) == false)
                    {
                        return false;
                    }
                }
                else if (_networkEncryption.EncryptionMode == ICNetworkEncryption.EncryptionModeEnum.WEP64)
                {
                    // Create the encryption type attribute:
                    xmlWrite.CreateAttribute("KVASER/NETWORK_SECURITY", "encryption_mode", "WEP64");
                    Weo64NetworkEncryption = _networkEncryption as CWEPBaseEncryption;
                    if (Weo64NetworkEncryption.WriteToXml(xmlWrite) == false)
                    {
                        return false;
                    }
                }
                else if (_networkEncryption.EncryptionMode == ICNetworkEncryption.EncryptionModeEnum.WEP128)
                {
                    // Create the encryption type attribute:
                    xmlWrite.CreateAttribute("KVASER/NETWORK_SECURITY", "encryption_mode", "WEP128");
                    Weop128NetworkEncryption = _networkEncryption as CWEPBaseEncryption;
                    if (Weop128NetworkEncryption.WriteToXml(xmlWrite) == false)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

                // Create the traffic encryption node:
                xmlWrite.CreateNode("KVASER/TRAFFIC_ENCRYPTION");
                // The traffic-encryption and web-server settings are written with fixed values on
                // every call and are not backed by any field.
                xmlWrite.CreateAttribute("KVASER/TRAFFIC_ENCRYPTION", "type", "RC4");
                xmlWrite.CreateAttribute("KVASER/TRAFFIC_ENCRYPTION", "key", "");

                xmlWrite.CreateNode("KVASER/WEBSERVER");
                xmlWrite.CreateAttribute("KVASER/WEBSERVER", "enabled", "YES");
                xmlWrite.CreateAttribute("KVASER/WEBSERVER", "change_log_settings", "NO");
                xmlWrite.CreateAttribute("KVASER/WEBSERVER", "user_data_download", "NO");
                xmlWrite.CreateAttribute("KVASER/WEBSERVER", "debug_commands", "NO");

                // The region node is created here so the switch below can attach the domain
                // attribute to it.
                xmlWrite.CreateNode("KVASER/REGION_SETTINGS");

                #region Regulatory domain
                // Maps each domain to the token LoadFromString recognizes; changing a token here
                // needs the same change there, or a written string will no longer load.
                switch (_regulatoryDomain)
                {
                    case ICVCIConfiguration.RegulatoryDomainEnum.China:
                        xmlRegularyDomain = "CHINA_MII";
                        xmlWrite.CreateAttribute("KVASER/REGION_SETTINGS", "regulatory_domain", xmlRegularyDomain);
                        break;
                    case ICVCIConfiguration.RegulatoryDomainEnum.Europe:
                        xmlRegularyDomain = "EUROPE_ETSI";
                        xmlWrite.CreateAttribute("KVASER/REGION_SETTINGS", "regulatory_domain", xmlRegularyDomain);
                        break;
                    case ICVCIConfiguration.RegulatoryDomainEnum.Japan:
                        xmlRegularyDomain = "JAPAN_TELEC";
                        xmlWrite.CreateAttribute("KVASER/REGION_SETTINGS", "regulatory_domain", xmlRegularyDomain);
                        break;
                    case ICVCIConfiguration.RegulatoryDomainEnum.NorthAmerica:
                        xmlRegularyDomain = "NORTH_AMERICA_FCC";
                        xmlWrite.CreateAttribute("KVASER/REGION_SETTINGS", "regulatory_domain", xmlRegularyDomain);
                        break;
                    case ICVCIConfiguration.RegulatoryDomainEnum.World:
                        xmlRegularyDomain = "WORLD";
                        xmlWrite.CreateAttribute("KVASER/REGION_SETTINGS", "regulatory_domain", xmlRegularyDomain);
                        break;
                    default:
                        return false;
                }
                #endregion Regulatory domain

                // Extract the XML text from the XML document containing the data:
                vciConfigurationAsString = xmlWrite.Document.InnerXml;
            }
            catch (Exception)
            {               
                // A thrown exception, including one from an encryption writer, yields false with
                // the out string still empty.
                boolRetVal = false;
            }

            return boolRetVal;
        }

        #endregion IVCIConfiguration

        #region ICVCIConfiguration

        /// <summary>
        /// Format version for the current parameter set.
        /// </summary>
        public virtual String FormatVersion
        {
            get
            {
                return _formatVersion;
            }
        }

        /// <summary>
        /// Product name.
        /// </summary>
        public virtual String DeviceProductFamily
        {
            get
            {
                return _deviceProductFamily;
            }
        }

        /// <summary>
        /// The accessibility of the IREVCI.
        /// </summary>
        public virtual ICVCIConfiguration.AccessibilityEnum Accessibility
        {
            get
            {
                return _accessibility;
            }
        }

        /// <summary>
        /// Accepts only the three declared levels. Setting the level does not recheck the stored
        /// password, so for a non-public level, call this before SetAccessibilityPassword so that
        /// the one-character minimum applies.
        /// </summary>
        public virtual ScommHResult SetAccessibility(ICVCIConfiguration.AccessibilityEnum accessibility)
        {
            // Most setters below follow one pattern: valid input is stored and SN_OK is returned;
            // otherwise the field is left untouched, CreateError is called with the Application
            // group and Retry action, and EN_INVALIDARG is returned.
            SimpleExceptionThrower objEx = new SimpleExceptionThrower();

            switch(accessibility)
            {
                case ICVCIConfiguration.AccessibilityEnum.Public:
                case ICVCIConfiguration.AccessibilityEnum.Protected:
                case ICVCIConfiguration.AccessibilityEnum.Private:
                    _accessibility = accessibility;
                    return ScommHResult.SN_OK;
                default:
                    objEx.Message = "Input 'accessibility' is not valid.";
                    objEx.ErrorGroup = ErrorGroup.Application;
                    objEx.ErrorAction = ErrorAction.Retry;
                    objEx.CreateError(ScommHResult.EN_INVALIDARG);
                    return ScommHResult.EN_INVALIDARG;
            }
        }

        /// <summary>
        /// The password for accessibility.
        /// </summary>
        public virtual String AccessibilityPassword
        {
            get
            {
                return _accessibilityPassword;
            }
        }

        /// <remarks>
        /// It will use the passed accessibility password only if it is valid,
        /// meaning it will only be implicitly used when calling SetAccessibility.
        /// </remarks>
        public virtual ScommHResult SetAccessibilityPassword(String accessibilityPassword)
        {
            SimpleExceptionThrower objEx = new SimpleExceptionThrower();
            // Public allows 0 to 31 characters and any other level 1 to 31, using only the
            // characters ValidateInputString allows. For example, an empty string is accepted
            // while the level is Public but rejected while it is Protected.
            if((_accessibility == ICVCIConfiguration.AccessibilityEnum.Public) && ValidateInputString(accessibilityPassword, 0, 31))
            {
                _accessibilityPassword = accessibilityPassword;
                return ScommHResult.SN_OK;
            }
            else if((_accessibility != ICVCIConfiguration.AccessibilityEnum.Public) && ValidateInputString(accessibilityPassword, 1, 31))
            {
                _accessibilityPassword = accessibilityPassword;
                return ScommHResult.SN_OK;
            }

            objEx.Message = "Input 'accessibilityPassword' is not valid.";
            objEx.ErrorGroup = ErrorGroup.Application;
            objEx.ErrorAction = ErrorAction.Retry;
            objEx.CreateError(ScommHResult.EN_INVALIDARG);
            return ScommHResult.EN_INVALIDARG;
        }

        /// <summary>
        /// Whether the IREVCI has protected parameters or not.
        /// </summary>
        public virtual bool ConfigurationProtection
        {
            get
            {
                return _configurationProtection;
            }
        }

        /// <summary>
        /// Stores the flag without rechecking the stored password; set protection before
        /// SetConfigurationPassword so that an empty password is refused for a protected
        /// configuration.
        /// </summary>
        public virtual ScommHResult SetConfigurationProtection(bool configurationProtection)
        {
            _configurationProtection = configurationProtection;
            return ScommHResult.SN_OK;
        }

        /// <summary>
        /// The password for configuration protection.
        /// </summary>
        public virtual String ConfigurationPassword
        {
            get
            {
                return _configurationPassword;
            }
        }

        /// <remarks>
        /// It will use the passed configuration password only if it is valid,
        /// meaning it will only be implicitly used when calling SetConfigurationProtection.
        /// </remarks>
        public virtual ScommHResult SetConfigurationPassword(String configurationPassword)
        {
            SimpleExceptionThrower objEx = new SimpleExceptionThrower();
            // Unprotected allows 0 to 31 characters and protected 1 to 31; a 32-character password
            // fails either way.
            if(!_configurationProtection && ValidateInputString(configurationPassword, 0, 31))
            {
                _configurationPassword = configurationPassword;
                return ScommHResult.SN_OK;
            }
            else if(_configurationProtection && ValidateInputString(configurationPassword, 1, 31))
            {
                _configurationPassword = configurationPassword;
                return ScommHResult.SN_OK;
            }

            objEx.Message = "Input 'configurationPassword' is not valid.";
            objEx.ErrorGroup = ErrorGroup.Application;
            objEx.ErrorAction = ErrorAction.Retry;
            objEx.CreateError(ScommHResult.EN_INVALIDARG);
            return ScommHResult.EN_INVALIDARG;
        }

        /// <summary>
        /// The Service Set Identifier (network name).
        /// </summary>
        public virtual String Ssid
        {
            get
            {
                return _ssid;
            }
        }

        public virtual ScommHResult SetSsid(String ssid)
        {
            SimpleExceptionThrower objEx = new SimpleExceptionThrower();
            // The SSID allows 1 to 32 characters, one more than the passwords and the device name.
            if(ValidateInputString(ssid, 1, 32))
            {
                _ssid = ssid;
                return ScommHResult.SN_OK;
            }

            objEx.Message = "Input 'ssid' is not valid.";
            objEx.ErrorGroup = ErrorGroup.Application;
            objEx.ErrorAction = ErrorAction.Retry;
            objEx.CreateError(ScommHResult.EN_INVALIDARG);
            return ScommHResult.EN_INVALIDARG;
        }

        /// <summary>
        /// The operation mode.
        /// </summary>
        public virtual ICVCIConfiguration.OperationModeEnum OperationMode
        {
            get
            {
                return _operationMode;
            }
        }

        public virtual ScommHResult SetOperationMode(ICVCIConfiguration.OperationModeEnum operationMode)
        {
            SimpleExceptionThrower objEx = new SimpleExceptionThrower();
            // Only the two declared modes are stored; any other value falls out of the switch to
            // the error path.
            switch(operationMode)
            {
                case ICVCIConfiguration.OperationModeEnum.AdHoc:
                case ICVCIConfiguration.OperationModeEnum.Infrastructure:
                    _operationMode = operationMode;
                    return ScommHResult.SN_OK;
            }

            objEx.Message = "Input 'operationMode' is not valid.";
            objEx.ErrorGroup = ErrorGroup.Application;
            objEx.ErrorAction = ErrorAction.Retry;
            objEx.CreateError(ScommHResult.EN_INVALIDARG);
            return ScommHResult.EN_INVALIDARG;
        }

        /// <summary>
        /// Whether to search for a suitable channel in the current wireless
        /// domain during start up, or not.
        /// </summary>
        public virtual bool SearchAllChannels
        {
            get
            {
                return _searchAllChannels;
            }
        }

        public virtual ScommHResult SetSearchAllChannels(bool searchAllChannels)
        {
            _searchAllChannels = searchAllChannels;
            return ScommHResult.SN_OK;
        }

        /// <summary>
        /// The Channel to use in the current wireless domain during start up,
        /// or when SearchAllChannels = false.
        /// </summary>
        public virtual int Channel
        {
            get
            {
                return _channel;
            }
        }

        /// <summary>
        /// The allowed range comes from the regulatory domain in effect now: Europe and Japan allow
        /// 1 to 13, and every other domain allows 1 to 11. For example, 12 is accepted under Europe
        /// but rejected under World. SetRegulatoryDomain does not recheck the channel, so set the
        /// domain first.
        /// </summary>
        public virtual ScommHResult SetChannel(int channel)
        {
            SimpleExceptionThrower objEx = new SimpleExceptionThrower();
            switch(_regulatoryDomain)
            {
                case ICVCIConfiguration.RegulatoryDomainEnum.Europe:
                case ICVCIConfiguration.RegulatoryDomainEnum.Japan:
                    if((channel >= 1) && (channel <= 13))
                    {
                        _channel = channel;
                        return ScommHResult.SN_OK;
                    }
                    // Breaking out of the switch leads to the shared error path below.
                    break;
                default:
                    if((channel >= 1) && (channel <= 11))
                    {
                        _channel = channel;
                        return ScommHResult.SN_OK;
                    }
                    break;
            }

            objEx.Message = "Input 'channel' is not valid.";
            objEx.ErrorGroup = ErrorGroup.Application;
            objEx.ErrorAction = ErrorAction.Retry;
            objEx.CreateError(ScommHResult.EN_INVALIDARG);
            return ScommHResult.EN_INVALIDARG;
        }

        /// <summary>
        /// This is the device's name on the network, usually the same as
        /// the ssid.
        /// Also, this name is advertised on the Ethernet interface (as
        /// NetBIOS Computer Name).
        /// </summary>
        public virtual String DeviceName
        {
            get
            {
                return _deviceName;
            }
        }

        /// <summary>
        /// The input must first pass the 1-to-31 character check. A sanitized copy is then built
        /// only to test that something usable remains.
        /// </summary>
        public virtual ScommHResult SetDeviceName(String deviceName)
        {
            SimpleExceptionThrower objEx = new SimpleExceptionThrower();
            if (ValidateInputString(deviceName, 1, 31))
            {
                string str = deviceName.Replace(' ', '_');
                // After spaces become underscores, every character other than an ASCII letter,
                // digit, hyphen or underscore is removed.
                str = (new Regex("[^-_a-zA-Z0-9]")).Replace(str, "");

                // Leading and trailing hyphens are trimmed, and if nothing is left the name is
                // rejected. For example, "--" or "ÅÄÖ" produce an empty copy and fail, while "my
                // dev" produces "my_dev" and passes.
                str = str.TrimStart('-');
                str = str.TrimEnd('-');

                if (str.Length > 0)
                {
                    // The original argument, not the sanitized copy, is stored, so "my dev" is
                    // kept with its space.
                    _deviceName = deviceName;
                    return ScommHResult.SN_OK;
                }
            }

            objEx.Message = "Input 'deviceName' is not valid.";
            objEx.ErrorGroup = ErrorGroup.Application;
            objEx.ErrorAction = ErrorAction.Retry;
            objEx.CreateError(ScommHResult.EN_INVALIDARG);
            return ScommHResult.EN_INVALIDARG;
        }

        /// <summary>
        /// Type of IP address to use.
        /// </summary>
        public virtual ICVCIConfiguration.AddressTypeEnum AddressType
        {
            get
            {
                return _addressType;
            }
        }

        /// <summary>
        /// Switching to DHCP keeps the stored address, netmask and gateway; they simply stop being
        /// written and printed.
        /// </summary>
        public virtual ScommHResult SetAddressType(ICVCIConfiguration.AddressTypeEnum addressType)
        {
            SimpleExceptionThrower objEx = new SimpleExceptionThrower();
            switch(addressType)
            {
                case ICVCIConfiguration.AddressTypeEnum.DHCP:
                case ICVCIConfiguration.AddressTypeEnum.Static:
                    _addressType = addressType;
                    return ScommHResult.SN_OK;
            }

            objEx.Message = "Input 'addressType' is not valid.";
            objEx.ErrorGroup = ErrorGroup.Application;
            objEx.ErrorAction = ErrorAction.Retry;
            objEx.CreateError(ScommHResult.EN_INVALIDARG);
            return ScommHResult.EN_INVALIDARG;
        }

        /// <summary>
        /// This is the device's ip address as a string, "A.B.C.D",
        /// i.e. 127.0.0.1
        /// </summary>
        public virtual String DeviceIpAddress
        {
            get
            {
                return _deviceIpAddress;
            }
        }

        /// <summary>
        /// Accepts only the dotted four-group digit form that ValidateIPNumber checks; a null
        /// argument makes Regex.IsMatch throw ArgumentNullException, which is not caught here.
        /// </summary>
        public virtual ScommHResult SetDeviceIpAddress(String deviceIpAddress)
        {
            SimpleExceptionThrower objEx = new SimpleExceptionThrower();
            if(ValidateIPNumber(deviceIpAddress))
            {
                _deviceIpAddress = deviceIpAddress;
                return ScommHResult.SN_OK;
            }

            objEx.Message = "Input 'deviceIpAddress' is not valid.";
            objEx.ErrorGroup = ErrorGroup.Application;
            objEx.ErrorAction = ErrorAction.Retry;
            objEx.CreateError(ScommHResult.EN_INVALIDARG);
            return ScommHResult.EN_INVALIDARG;
        }

        /// <summary>
        /// The devices netmask, as a string.
        /// </summary>
        public virtual String DeviceNetmask
        {
            get
            {
                return _deviceNetmask;
            }
        }

        /// <summary>
        /// Uses the same shape check as the address; nothing relates the netmask to the address or
        /// the gateway.
        /// </summary>
        public virtual ScommHResult SetDeviceNetmask(String deviceNetmask)
        {
            SimpleExceptionThrower objEx = new SimpleExceptionThrower();
            if(ValidateIPNumber(deviceNetmask))
            {
                _deviceNetmask = deviceNetmask;
                return ScommHResult.SN_OK;
            }
            
            objEx.Message = "Input 'deviceNetmask' is not valid.";
            objEx.ErrorGroup = ErrorGroup.Application;
            objEx.ErrorAction = ErrorAction.Retry;
            objEx.CreateError(ScommHResult.EN_INVALIDARG);
            return ScommHResult.EN_INVALIDARG;
        }

        /// <summary>
        /// The devices gateway, as a string.
        /// </summary>
        public virtual String DeviceGateway
        {
            get
            {
                return _deviceGateway;
            }
        }

        /// <summary>
        /// Uses the same shape check as the address and netmask.
        /// </summary>
        public virtual ScommHResult SetDeviceGateway(String deviceGateway)
        {
            SimpleExceptionThrower objEx = new SimpleExceptionThrower();
            if(ValidateIPNumber(deviceGateway))
            {
                _deviceGateway = deviceGateway;
                return ScommHResult.SN_OK;
            }

            objEx.Message = "Input 'deviceGateway' is not valid.";
            objEx.ErrorGroup = ErrorGroup.Application;
            objEx.ErrorAction = ErrorAction.Retry;
            objEx.CreateError(ScommHResult.EN_INVALIDARG);
            return ScommHResult.EN_INVALIDARG;
        }

        /// <summary>
        /// Network settings regarding security, Open, WPA, WPA2, WEP64 or
        /// WEP128.
        /// Holding the security encrytion settings for the network.
        /// </summary>
        public virtual ICNetworkEncryption NetworkEncryption
        {
            get
            {
                return _networkEncryption;
            }
        }

        /// <summary>
        /// Replaces the encryption object with a new one of the class for the requested mode, so
        /// any settings held by the previous object are dropped rather than carried over.
        /// </summary>
        public virtual ScommHResult SetNetworkEncryption(ICNetworkEncryption.EncryptionModeEnum encryptionMode)
        {
            SimpleExceptionThrower objEx = new SimpleExceptionThrower();
            if(encryptionMode == ICNetworkEncryption.EncryptionModeEnum.Open)
            {
                _networkEncryption = new COpenEncryption();
            }
            else if(encryptionMode == ICNetworkEncryption.EncryptionModeEnum.WPA)
            {
                _networkEncryption = new CWPAEncryption();
            }
            else if(encryptionMode == ICNetworkEncryption.EncryptionModeEnum.WPA2)
            {
                _networkEncryption = new CWPA2Encryption();
            }
            else if(encryptionMode == ICNetworkEncryption.EncryptionModeEnum.WEP64)
            {
                _networkEncryption = new CWEP64Encryption();
            }
            else if(encryptionMode == ICNetworkEncryption.EncryptionModeEnum.WEP128)
            {
                _networkEncryption = new CWEP128Encryption();
            }
            else
            {
                objEx.Message = "Input 'encryptionMode' is not valid.";
                objEx.ErrorGroup = ErrorGroup.Application;
                objEx.ErrorAction = ErrorAction.Retry;
                objEx.CreateError(ScommHResult.EN_INVALIDARG);
            }

            return ScommHResult.SN_OK;
        }

        /// <summary>
        /// The Regulatory domain for the proxy, i.e. decides what available
        /// channels that should be used.
        /// </summary>
        public virtual ICVCIConfiguration.RegulatoryDomainEnum RegulatoryDomain
        {
            get
            {
                return _regulatoryDomain;
            }
        }

        /// <summary>
        /// Accepts the five declared domains. The stored channel is not rechecked, so a channel of
        /// 12 or 13 chosen under Europe or Japan stays after switching to a domain whose SetChannel
        /// range ends at 11.
        /// </summary>
        public virtual ScommHResult SetRegulatoryDomain(ICVCIConfiguration.RegulatoryDomainEnum regulatoryDomain)
        {
            SimpleExceptionThrower objEx = new SimpleExceptionThrower();
            switch(regulatoryDomain)
            {
                case ICVCIConfiguration.RegulatoryDomainEnum.China:
                case ICVCIConfiguration.RegulatoryDomainEnum.Europe:
                case ICVCIConfiguration.RegulatoryDomainEnum.Japan:
                case ICVCIConfiguration.RegulatoryDomainEnum.NorthAmerica:
                case ICVCIConfiguration.RegulatoryDomainEnum.World:
                    _regulatoryDomain = regulatoryDomain;
                    return ScommHResult.SN_OK;
            }

            objEx.Message = "Input 'regulatoryDomain' is not valid.";
            objEx.ErrorGroup = ErrorGroup.Application;
            objEx.ErrorAction = ErrorAction.Retry;
            objEx.CreateError(ScommHResult.EN_INVALIDARG);
            return ScommHResult.EN_INVALIDARG;
        }

        /// <summary>
        /// Builds multi-line text of the settings separated by CRLF, listing the addresses only for
        /// Static and ending with the encryption object's own text.
        /// </summary>
        public override String ToString()
        {
            StringBuilder strBld = new StringBuilder();

            strBld.AppendFormat("Format version: {0} for family {1}", _formatVersion, _deviceProductFamily);
            // AppendFormat with no placeholders appends the text unchanged, which puts a blank
            // line after the header.
            strBld.AppendFormat("\r\n");
            strBld.AppendFormat("\r\nDevice name:             :{0}", _deviceName);
            strBld.AppendFormat("\r\nAccessibility:           :{0}", _accessibility.ToString());
            strBld.AppendFormat("\r\nAccessibility password:  :{0}", _accessibilityPassword);
            strBld.AppendFormat("\r\nConfiguration protected: :{0}", _configurationProtection);
            strBld.AppendFormat("\r\nConfiguration password:  :{0}", _configurationPassword);
            strBld.AppendFormat("\r\nNetwork:");
            strBld.AppendFormat("\r\n   SSID                  :{0}", _ssid);
            strBld.AppendFormat("\r\n   Operation mode        :{0}", _operationMode);
            strBld.AppendFormat("\r\n   RegulatoryDomain      :{0}", _regulatoryDomain);
            strBld.AppendFormat("\r\n   Search all channels   :{0}", _searchAllChannels);
            strBld.AppendFormat("\r\n   Channel               :{0}", _channel.ToString());
            strBld.AppendFormat("\r\n   Address type          :{0}", _addressType);                       
            // Only static addressing prints the address lines, matching what WriteToXml emits.
            if(_addressType == ICVCIConfiguration.AddressTypeEnum.Static)
            {
                strBld.AppendFormat("\r\n   IP-address            :{0}", _deviceIpAddress);                
                strBld.AppendFormat("\r\n   Gateway               :{0}", _deviceGateway);                
                strBld.AppendFormat("\r\n   Mask                  :{0}", _deviceNetmask);               
            }
            // The encryption object formats its own part, so this text depends on the concrete
            // class chosen by mode.
            strBld.AppendFormat("\r\n{0}",_networkEncryption.ToString());

            return strBld.ToString();
        }

        #endregion ICVCIConfiguration
      
        /// <summary>
        /// Matches anywhere in the string unless the pattern itself is anchored.
        /// </summary>
        private bool ValidateWithRegex(string toValidate, string regexPattern)
        {
            return Regex.IsMatch(toValidate, regexPattern);
        }
        
        /// <summary>
        /// For min 1 and max 31 this builds \A[...]{1,31}\Z: in the format string, the outer
        /// doubled braces each become one literal brace around the substituted numbers. Characters
        /// below 0x20, the character 0x7F, and anything above 0xFF, such as most non-Latin letters,
        /// fail the match.
        /// </summary>
        private bool ValidateInputString(string toValidate, uint minAmountOfChars, uint maxAmountOfChars)
        {
            // The \A and \Z is used to ensure it is a complete match from begin to end.
            // \A : start-of-text
            // [\u0020-\u007E\u0080-\u00FF] : Allowed unicode blocks of characters, i.e. A-Ö etc.
            // {y,z} : y-z will specify the amount of characters that is allowed to pass.
            // \Z : end-of-text
            String stringRegExp = String.Format("\\A[\\u0020-\\u007E\\u0080-\\u00FF]{{{0},{1}}}\\Z", minAmountOfChars, maxAmountOfChars);
         
            return Regex.IsMatch(toValidate, stringRegExp);
        }

        private bool ValidateIPNumber(string ipNumber)
        {
            string nrOfBitsRestricted = "\\A[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\Z";
            return Regex.IsMatch(ipNumber, nrOfBitsRestricted);
        }

        #region IDisposable

        /// <summary>
        /// The body is empty, so disposing changes no field and releases nothing; the public
        /// Dispose calls it with true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);

            // Take this object off the finalization queue and prevent finalization
            // code for this object from executing a second time.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
