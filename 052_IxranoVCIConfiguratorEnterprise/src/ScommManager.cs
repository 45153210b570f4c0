using System;
using System.Collections.Generic;
using Ixrano.Sdp.LogHandler;
using Smapi;
using Smapi.Errors;
using Smapi.Hardware;
using Smapi.Hardware.VCIConfiguration;

namespace Ixrano.VCIConfigurator.Enterprise
{
    /// <summary>
    /// Managing class for SCOMM.
    /// </summary>
    public class ScommManager
    {
        // Constants
        const string DefaultPw = "";

        // Singleton instance
        static ScommManager _instance;

        // SCOMM
        ICHardware _hw;
        ICProduct _product;
        static ICHardware _mockHardwareInterface;

        /// <summary>
        /// Reading this property marks the manager as initialized, so SetHardwareInterface throws
        /// from then on, even if the instance already exists.
        /// </summary>
        internal static ScommManager Instance
        {
            get
            {
                IsInitialized = true;
                return _instance ?? (_instance = new ScommManager());
            }
        }

        /// <summary>
        /// Makes possible to set mocked hardware interface for unit tests.
        /// </summary>
        /// <param name="icHardware">mocked hardware interface</param>
        public static void SetHardwareInterface(ICHardware icHardware)
        {
            // The hardware interface is chosen once, inside the constructor, so a later swap would
            // never reach the existing instance.
            if (IsInitialized)
            {
                throw new ArgumentException("The HardwareInteface cannot be set after accessing the static Instance property.");
            }
            _mockHardwareInterface = icHardware;
        }

        static bool IsInitialized { get; set; }

        private ScommManager()
        {
            InitHwInterface();
            Log.WriteDeveloperLogEvent("Instantiated new ScommManager.");
        }

        /// <summary>
        /// Returns the channels where a configurable VCI is connected. If exactly
        /// one VCI is found, its channel is selected. If no VCI is found, an empty
        /// dictionary is returned.
        /// </summary>
        /// <returns>List of all available VCI channels</returns>
        internal Dictionary<short, string> GetConfigurableVCIChannels()
        {
            Dictionary<short, string> channels = new Dictionary<short, string>();

            short nrOfVCIComChannels;
            short highestValidChannelNo = 0;  // The highest channel no of a channel
                                              // we are suppose to be able to read and write VCI config info from/to

            // We must first call ReInitVCILibrary. A reboot of the VCI is issued, and the search for
            // VCI:s is performed automatically, in the default order of the VCI chnannel group.
            _hw.ReinitVCILibrary();

            // Now we can get the number of VCI channels that was found.
            _hw.GetNrOfVCIChannels(out nrOfVCIComChannels);

            // Channel numbers run from 0 to one less than the count reported after the library
            // reinit.
            for (short i = 0; i < nrOfVCIComChannels; i++)
            {
                // To get the VCI info we first have to set the channel
                _hw.SetVCIChannel(i);

                // We are only interested in checking the channel if a legal VCI
                // is connected, i.e. _hw.GetIfVCIConfigurationIsAvailable() returns true.
                // We don't want to communicate with "illegal" VCIs that are not yet updated to the right
                // version. They will flicker if they are not updated (since their SW will crash),
                // if they are self powered.
                bool isVciConfigurationAvailable = false;
                // Channels whose VCI reports no available configuration are skipped without any
                // further calls to them.
                _hw.GetIfVCIConfigurationIsAvailable(out isVciConfigurationAvailable);

                if (isVciConfigurationAvailable)
                {
                    // Get the information about a VCI. This also tells us what transport it it connected
                    // with. Its of no use to us if it is not connected with "Communication", since we
                    // then can not store any configuration data.
                    ICVCIInfo vciInfo;
                    _hw.GetVCIInfo(out vciInfo);

                    // Only VCIs on the communication transport are listed, because configuration
                    // data can be stored only over that connection.
                    if (vciInfo.Connection == ICVCIInfo.ConnectionType.Local)
                    {
                        var configName = vciInfo.ConfiguredName;
                        channels.Add(i, configName);
                        // Once the loop ends this is the last listed channel, which is the only
                        // listed channel when the count is one.
                        highestValidChannelNo = i;
                    }
                }
            }

            // If only one VCI is found, we set it.
            if (channels.Count == 1)
            {
                // The loop leaves the last scanned channel selected, which need not be the listed
                // one, so the single match is selected again here.
                _hw.SetVCIChannel(highestValidChannelNo);
            }

            return channels;
        }

        internal bool SetVCIChannel(short channelNo)
        {
            ScommHResult scommResult = _hw.SetVCIChannel(channelNo);
            return scommResult == ScommHResult.SN_OK;
        }

        internal bool GetNameAndIdOfConnectedVCI(out string configuredName, out string id, out string logicalName, out string serialNo)
        {
            ICVCIInfo vciInfo;
            try
            {
                _hw.GetVCIInfo(out vciInfo);
            }
            catch (HardwareErrorException ex)
            {
                // On a hardware error every out value is null and false is returned, so callers
                // must check the result before using the names.
                Log.WriteInfoLogEvent("Failed to get VCIInfo. Error ingfo: " + ex);

                configuredName = null;
                id = null;
                logicalName = null;
                serialNo = null;
                return false;
            }

            configuredName = vciInfo.ConfiguredName;
            id = vciInfo.Id;
            logicalName = vciInfo.Name;
            serialNo = vciInfo.SerialNo;
            return true;
        }

        /// <summary>
        /// Reads the configuration data from the VCI.
        /// </summary>
        /// <param name="password">password</param>
        /// <param name="vciConfiguration">VCI configuration data</param>
        /// <param name="scommResult">SCOMM result</param>
        /// <returns>true if successful, otherwise false</returns>
        internal bool ReadVCIConfiguration(string password, out ICVCIConfiguration vciConfiguration, out ScommHResult scommResult)
        {
            // Null is treated the same as an empty password by the hardware call.
            if (password == null)  // Substituting null with empty string
                password = String.Empty;

            try
            {
                scommResult = _hw.ReadVCIConfiguration(password, out vciConfiguration);
            }
            catch (HardwareErrorException hwEx)
            {
                // A hardware error never escapes; both the bad password case and any other code
                // return false with a null configuration.
                scommResult = hwEx.HResult;
                vciConfiguration = null;

                // Was the exception thrown because of a wrong password?
                if (scommResult == ScommHResult.EN_WRONG_PASSWORD_FOR_VCI_CONFIG)
                {
                    Log.WriteInfoLogEvent("Failed to read VCI configuration data. Wrong password entered.");
                    return false;
                }

                Log.WriteInfoLogEvent("Failed to read VCI configuration data. Error code: " + scommResult);
                return false;
            }
            catch (MissingDataException mde)
            {
                // Only the missing configuration case is handled here; any other missing data
                // error is rethrown unchanged.
                if (mde.HResult != ScommHResult.SN_MISSING)
                {
                    throw;
                }

                Log.WriteWarningLogEvent("Call to ReadVCIConfiguration failed - no VCI configuration available. Will perform a factory reset.");
                try
                {
                    // Writing defaults with the default password and reading back with that same
                    // password makes the read match the fresh configuration.
                    _hw.WriteVCIDefaultConfiguration(DefaultPw);
                    scommResult = _hw.ReadVCIConfiguration(DefaultPw, out vciConfiguration);
                }
                catch (Exception e1)
                {
                    Log.WriteErrorLogEvent("Failed to write default configuration to the VCI, and then read it out. Error info: " + e1);
                    // If the reset or the read back fails, the exception reaches the caller
                    // instead of a false result.
                    throw;
                }
            }
            catch (Exception e)
            {
                Log.WriteErrorLogEvent("Error in call to ReadVCIConfiguration. Error info: " + e);
                throw;
            }
            return true;
        }

        /// <summary>
        /// Writes the configuration data to the VCI.
        /// </summary>
        /// <param name="password">password</param>
        /// <param name="vciConfiguration">VCI configuration</param>
        /// <returns>true if successful, otherwise false</returns>
        internal bool WriteVCIConfiguration(string password, ICVCIConfiguration vciConfiguration)
        {
            ScommHResult scommResult;
            try
            {
                if (password == null)  // Substituting null with empty string
                    password = String.Empty;
                // Hardware and HResult exceptions become false, while any other exception
                // propagates to the caller.
                scommResult = _hw.WriteVCIConfiguration(password, vciConfiguration);
            }
            catch (HardwareErrorException hwEx)
            {
                Log.WriteErrorLogEvent("HardwareException thrown from SCOMM ICHardware interface method WriteVCIConfiguration. Error info: " + hwEx);
                return false;
            }
            catch (HResultException hRx)
            {
                Log.WriteErrorLogEvent("HResultException thrown from SCOMM ICHardware interface method WriteVCIConfiguration. Error info: " + hRx);
                return false;
            }
            
            // The call can return a failure code without throwing, so the result code is checked
            // separately.
            if (scommResult != ScommHResult.SN_OK)
            {
                Log.WriteWarningLogEvent("Could not write VCI-information to the VCI. ErrorCode: " + scommResult);
                return false;
            }

            Log.WriteInfoLogEvent("VCI settings successfully written to VCI.");
            return true;
        }

        /// <summary>
        /// Resets the VCI to default configuration
        /// </summary>
        /// <returns>true if successful, otherwise false</returns>
        internal bool ResetVCIConfiguration()
        {
            try
            {
                // Erase runs before the default write, and a hardware error in either step returns
                // false; other exceptions propagate.
                _hw.EraseVCIConfiguration();
                _hw.WriteVCIDefaultConfiguration("");
            }
            catch (HardwareErrorException)
            {
                return false;
            }
            return true;
        }

        internal bool GenerateWEPEncryptionKeys(string passPhrase, out string WEP1, out string WEP2, out string WEP3, out string WEP4, out string WEP128)
        {
            // Any result other than OK returns false; the out keys are whatever the hardware call
            // left in them.
            var scommResult = _hw.GenerateWEPEncryptionKeys(passPhrase, out WEP1, out WEP2, out WEP3, out WEP4, out WEP128);
            if (scommResult == ScommHResult.SN_OK)
            {
                return true;
            }

            return false;
        }

        internal bool GenerateWPAEncryptionKeys(string passPhrase, string ssId, out string wpaKey)
        {
            var scommResult = _hw.GenerateWPAEncryptionKeys(passPhrase, ssId, out wpaKey);
            if (scommResult == ScommHResult.SN_OK)
            {
                return true;
            }

            return false;
        }

        // This method initiates the interface to the device via SCOMM.
        // It is the first method that uses the SCOMM interface. If
        // it succeds without any excepton, the rest of the methods
        // can rely on that SCOMM interface is valid.
        // If there is a problem initiating SCOMM, exceptions will have been thrown,
        // and the application behavior is undefined.
        private void InitHwInterface()
        {
            // A test interface set through SetHardwareInterface replaces the product factory
            // entirely, so _product stays null.
            if (_mockHardwareInterface != null)
            {
                _hw = _mockHardwareInterface;
                return;
            }

            try
            {
                _product = CAppFactory.CreateProduct();
            }
            catch (Exception e)
            {
                Log.WriteErrorLogEvent("Could not create Product (exception caught in call to CAppFactory.CreateProduct()). Error info: " + e);
                throw;
            }

            // A null product is turned into an exception so that _hw is never used without a
            // product.
            if (_product == null)
            {
                Log.WriteErrorLogEvent("Could not create Product. Null returned from call to CAppFactory.CreateProduct()).");
                throw new ApplicationException("Error in call to SCOMM");
            }
            try
            {
                _product.GetHardwareInterface(out _hw);
            }
            catch (HardwareErrorException exh)
            {
                Log.WriteErrorLogEvent("Could not get the HardwareInterface from SCOMM. Error info: " + exh);
                throw;
            }
            catch (Exception exh)
            {
                Log.WriteErrorLogEvent("Error in call to SCOMM method GetHardwareInterface. Error info: " + exh);
                throw;
            }
        }
    }
}
