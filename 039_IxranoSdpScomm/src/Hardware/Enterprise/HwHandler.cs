using System;
using System.Threading;
using Ixrano.Sdp.Scomm.Hardware.Enterprise.VCISupervision;
using Ixrano.Sdp.CommunicationHandlerWrapper;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.ResourceFramework;
using Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils;
using Ixrano.Sdp.Scomm.Hardware.Facade;
using LogLevel = Ixrano.Sdp.LogHandler.LogData.LogLevel;


namespace Ixrano.Sdp.Scomm.Hardware.Enterprise
{
    /// <summary>
    /// HW handler
    /// </summary>
    internal class HwHandler : IVCIHandler, IUSBKeyHandler, IVCIConfigWirelessHandler, IHwHandler, ISyncronizable, IDisposable
    {
        #region Private variables
        /// <summary>
        ///     This class is not thread safe.
        /// </summary>
        private const string FILENAME = "HwHandler.cs";
        private bool _disposed;
        /// <summary>
        /// Static and overwritten by every constructor, so all instances use the hardware interface
        /// passed to the most recent one.
        /// </summary>
        private static Sdp.ScommWrapper.IcsHardware _hwInterface;
        private static IVCIConnectWirelessHandler _wirelessHandler;
        private IcsError _errorInfo;
        private int _resultCode;
        /// <summary>
        /// Process-wide cache. GetUSBKeyInfo reads the key only while this is null, and
        /// ReadUsbKeyInfo re-reads it on every call.
        /// </summary>
        private static IcsUSBKeyInfo _usbKeyInfo = null;
        /// <summary>
        /// The mutex has no name, so it serialises hardware access only inside this process. It is
        /// static, so all instances share one lock.
        /// </summary>
        private static Mutex _hwMutex = new Mutex();
        private bool _communicationStopped;
        private readonly object _communicationStoppedLock = new object();  
        private static readonly object _hwLockObject = new object();
        private static readonly object _hwUnLockObject = new object();

        #endregion

        public HwHandler(IcsHardware icsHardware)
        {
            _hwInterface = icsHardware;
            Log.WriteDeveloperLogEvent("HwHandler created");
            // Also static, so each new instance replaces the wireless handler for every instance.
            _wirelessHandler = new VCIConnectWireless.VCIConnectWirelessHandler(_hwInterface);
            // Registers this instance under "HW_INTERFACE" so other resource holders can pause and
            // resume it through SuspendThread and ResumeThread. Dispose unregisters the same name.
            CommunicationHandlerFactory.Instance.RegisterAsSyncronizable("HW_INTERFACE", this);
        }
        /// <summary>
        ///     Stops the communication through the SCOMM API.
        /// </summary>
        /// <returns>True if communication through SCOMM was stopped, false if not.</returns>
        public bool StopHwCommunication()
        {
            // A repeated stop does nothing, so the mutex is taken only once and a single resume
            // balances it. The flag is read here without _communicationStoppedLock.
            if (_communicationStopped)
            {
                return true;
            }
            var currentId = Thread.CurrentThread.ManagedThreadId;
            // The supervisor thread gets true without the flag being set or the mutex being taken,
            // so its own stop request never blocks it.
            if (Thread.CurrentThread.ManagedThreadId == HwManager.VCISupervisorThreadId)
            {
                return true;
            }

            try
            { 
                // The mutex stays held after this method returns, so every other thread's hardware
                // call blocks until ResumeHwCommunication. The thread that stopped can still reach
                // the hardware because the mutex lets its owner re-enter.
                LockHw();
                lock (_communicationStoppedLock)
                {
                    // Set only after the mutex is held, so a true flag means a thread has already
                    // taken the mutex for the stop.
                    _communicationStopped = true;
                }
                return true;
            }
            catch (Exception e)
            {
                Log.WriteErrorLogEvent("Error Stopping the communication through the HwHandler.");
                throw;
            }
        }
        /// <summary>
        ///     Resumes the communication through the SCOMM API.
        /// </summary>
        /// <returns>True if communication through SCOMM was started, false if not.</returns>
        public bool ResumeHwCommunication()
        {
            if (!_communicationStopped)
            {
                return true;
            }
            var currentId = Thread.CurrentThread.ManagedThreadId;
            // Returns true without clearing the flag or releasing the mutex, so a stop made on
            // another thread stays in force.
            if (Thread.CurrentThread.ManagedThreadId == HwManager.VCISupervisorThreadId)
            {
                return true;
            }

            try
            {
                lock (_communicationStoppedLock)
                {
                    // Cleared before the release, so the next thread to get the mutex never sees
                    // the flag still set by this stop.
                    _communicationStopped = false;
                }
                // Must run on the thread that called StopHwCommunication, since only the owning
                // thread may release the mutex.
                UnlockHw();
                return true;
            }
            catch (Exception e)
            {
                Log.WriteErrorLogEvent("Error Resuming the communication through the HwHandler.");
                throw;
            }
        }
        /// <summary>
        /// Gets the ResultCode from the HwHandler.
        /// </summary>
        /// <returns>hwException result code.</returns>
        public long GetResultCode()
        {
            // Holds the code of the last hardware call on this instance that stores one.
            // GetVCIInfo and the USB key reads keep their codes local and leave this unchanged,
            // and the -1 used for wrapped exceptions is never stored.
            return _resultCode;
        }
        #region IVCIHandler Methods
        public short NrOfVCIChannels()
        {
            short nrOfVCIChannels=0;
            // Taken before the try so the finally releases only a mutex this thread actually
            // acquired.
            LockHw();
            try
            {
                // A property cannot report a status, so the result code is fetched right after the
                // read.
                nrOfVCIChannels = _hwInterface.NrOfChannels;
                _resultCode = _hwInterface.GetResultCode();
                if (_resultCode != 0)
                {
                    _hwInterface.GetErrorInfo(out _errorInfo);
                    throw new HwException(_resultCode, _errorInfo);
                }
            }
            catch (HwException)
            {
                // Rethrown unchanged so the general catch below does not turn a hardware error
                // into code -1.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and replaced by an HwException with code -1, so
                // callers only have to handle HwException.
                Log.WriteErrorLogEvent("Unknown exception caught in method SetVCIChannel. \nMessage: " + ex.Message + "\nStacktrace: " + ex.StackTrace, FILENAME);
                throw new HwException(-1, "SetVCIChannel failed.");
            }
            finally
            {
                UnlockHw();
            }
            return nrOfVCIChannels;
        }
        public void SetVCIChannel(short channelNr)
        {
            LockHw();
            try
            {
                _resultCode = _hwInterface.SetVCIChannel(channelNr);
                if (_resultCode != 0)
                {
                    _hwInterface.GetErrorInfo(out _errorInfo);
                    throw new HwException(_resultCode, _errorInfo);
                }
            }
            catch (HwException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Log.WriteErrorLogEvent("Unknown exception caught in method SetVCIChannel. \nMessage: " + ex.Message + "\nStacktrace: " + ex.StackTrace, FILENAME);
                throw new HwException(-1, "SetVCIChannel failed.");
            }
            finally
            {
                UnlockHw();
            }
        }

        public bool IsIxranoVCI()
        {
            try
            {
                LockHw();
                bool isIxranoVci = _hwInterface.IsIxranoVCI;
                _resultCode = _hwInterface.GetResultCode();
                if (_resultCode != 0)
                {
                    _hwInterface.GetErrorInfo(out _errorInfo);
                    throw new HwException(_resultCode, _errorInfo);
                }

                return isIxranoVci;
            }
            catch (HwException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Log.WriteErrorLogEvent("Unknown exception caught in method IsIxranoVCI. \nMessage: " + ex.Message + "\nStacktrace: " + ex.StackTrace, FILENAME);
                throw new HwException(-1, "IsIxranoVCI failed.");
            }
            finally
            {
                UnlockHw();                
            }
        }

        public bool IsCanPowerConnectedToVCI()
        {
            try
            {
                LockHw();
                bool isPowerConnectedToVci = _hwInterface.IsCanPowerConnectedToVCI;
                _resultCode = _hwInterface.GetResultCode();
                if (_resultCode != 0)
                {
                    _hwInterface.GetErrorInfo(out _errorInfo);
                    throw new HwException(_resultCode, _errorInfo);
                }

                return isPowerConnectedToVci;
            }
            catch (HwException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Log.WriteErrorLogEvent("Unknown exception caught in method IsCanPowerConnectedToVCI. \nMessage: " + ex.Message + "\nStacktrace: " + ex.StackTrace, FILENAME);
                throw new HwException(-1, "IsCanPowerConnectedToVCI failed.");
            }
            finally
            {
                UnlockHw();
            }
        }

        public bool HasVCICanFrames()
        {
            try
            {
                LockHw();
                bool hasVciCanFrames = _hwInterface.HasVCICanFrames;
                _resultCode = _hwInterface.GetResultCode();
                if (_resultCode != 0)
                {
                    _hwInterface.GetErrorInfo(out _errorInfo);
                    throw new HwException(_resultCode, _errorInfo);
                }

                return hasVciCanFrames;
            }
            catch (HwException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Log.WriteErrorLogEvent("Unknown exception caught in method HasVCICanFrames. \nMessage: " + ex.Message + "\nStacktrace: " + ex.StackTrace, FILENAME);
                throw new HwException(-1, "HasVCICanFrames failed.");
            }
            finally
            {
                UnlockHw();
            }
        }

        public bool IsVCIFirmwareUpdated()
        {
            try
            {
                LockHw();
                bool isVciFirmwareUpdated = _hwInterface.IsVCIFirmwareUpdated;
                _resultCode = _hwInterface.GetResultCode();
                if (_resultCode != 0)
                {
                    _hwInterface.GetErrorInfo(out _errorInfo);
                    throw new HwException(_resultCode, _errorInfo);
                }
                return isVciFirmwareUpdated;
            }
            catch (HwException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Log.WriteErrorLogEvent("Unknown exception caught in method IsVCIFirmwareUpdated. \nMessage: " + ex.Message + "\nStacktrace: " + ex.StackTrace, FILENAME);
                throw new HwException(-1, "IsVCIFirmwareUpdated failed.");
            }
            finally
            {
                UnlockHw();
            }
        }

        public bool IsVCIDriversUpdated()
        {
            try
            {
                LockHw();
                bool areVciDriversUpdated = false;
                areVciDriversUpdated = _hwInterface.IsVCIDriversUpdated;
                _resultCode = _hwInterface.GetResultCode();
                if (_resultCode != 0)
                {
                    _hwInterface.GetErrorInfo(out _errorInfo);
                    throw new HwException(_resultCode, _errorInfo);
                }
                return areVciDriversUpdated;
            }
            catch (HwException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Log.WriteErrorLogEvent("Unknown exception caught in method IsVCIDriversUpdated. \nMessage: " + ex.Message + "\nStacktrace: " + ex.StackTrace, FILENAME);
                throw new HwException(-1, "IsVCIDriversUpdated failed.");
            }
            finally
            {
                UnlockHw();
            }
        }

        public void ReinitVCILibrary()
        {
            try
            {
                LockHw();
                _resultCode = _hwInterface.ReinitVCILibrary();
                if (_resultCode != 0)
                {
                    _hwInterface.GetErrorInfo(out _errorInfo);
                    throw new HwException(_resultCode, _errorInfo);
                }
            }
            catch (HwException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Log.WriteErrorLogEvent("Unknown exception caught in method ReinitVCILibrary. \nMessage: " + ex.Message + "\nStacktrace: " + ex.StackTrace, FILENAME);
                throw new HwException(-1, "ReinitVCILibrary failed.");
            }
            finally
            {
                UnlockHw();
            }
        }
        #endregion

        #region IVCIHandler Methods
        public uint PingVCI(uint timeoutTime)
        {
            try
            {
                LockHw();
                uint roundTripTimeInMs = 0;
                // roundTripTimeInMs stays 0 unless the call fills it.
                _resultCode = _hwInterface.PingVCI(timeoutTime, ref roundTripTimeInMs);
                if (_resultCode != 0)
                {
                    _hwInterface.GetErrorInfo(out _errorInfo);
                    throw new HwException(_resultCode, _errorInfo);
                }

                return roundTripTimeInMs;
            }
            catch (HwException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Log.WriteErrorLogEvent("Unknown exception caught in method PingVCI. \nMessage: " + ex.Message + "\nStacktrace: " + ex.StackTrace, FILENAME);
                throw new HwException(-1, "PingVCI failed.");
            }
            finally
            {
                UnlockHw();
            }
        }
        #endregion

        #region IVCIConfigWirelessHandler Methods
        public IVCIConnectWirelessHandler GetWirelessHandler
        {
            get { return _wirelessHandler; }
        }
        #endregion

        #region IUSB Methods
        public void LocateVCIHardware()
        {
            try
            {
                LockHw();
                _resultCode = _hwInterface.LocateVCIHardware();
                if (_resultCode != 0)
                {
                    _hwInterface.GetErrorInfo(out _errorInfo);
                    throw new HwException(_resultCode, _errorInfo);
                }
            }
            catch (HwException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Log.WriteErrorLogEvent("Unknown exception caught in method LocateVCIHardware. \nMessage: " + ex.Message + "\nStacktrace: " + ex.StackTrace, FILENAME);
                throw new HwException(-1, "LocateVCIHardware failed.");
            }
            finally
            {
                UnlockHw();
            }
        }

        public void LocateVCIHardwareAsync(TaskCompletedDelegate t)
        {
            var ht = new HardwareTask();
            ht.TaskToPeform = TaskName.LocateVCIHardware;
            ht.TaskCompleted = t;
            // Returns once the task is queued and takes no lock itself. The result arrives through
            // t.
            HwManager.HwInfo.AddTask(ht);

        }
        public void TimeConsumingTestMethod()
        {
            try
            {
                LockHw();
                // Holds the mutex for the whole call, so every other hardware call in the process
                // waits until it finishes.
                _hwInterface.TimeConsumingTestMethod();
                _resultCode = _hwInterface.GetResultCode();
                if (_resultCode != 0)
                {
                    _hwInterface.GetErrorInfo(out _errorInfo);
                    throw new HwException(_resultCode, _errorInfo);
                }
            }
            catch (HwException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Log.WriteErrorLogEvent("Unknown exception caught in method TimeConsumingTestMethod. \nMessage: " + ex.Message + "\nStacktrace: " + ex.StackTrace, FILENAME);
                throw new HwException(-1, "TimeConsumingTestMethod failed.");
            }
            finally
            {
                UnlockHw();
            }
        }

        /// <summary>
        /// Returns a Ivciinfo object with all vciinfo included.
        /// </summary>
        /// <returns>An object containing all VCI information (Firmware, API, etc.) and status parameters (Connection type, Channel quality, etc.) of the VCI.</returns>
        public IVCIInfo GetVCIInfo()
        {
            IcsVCIInfo vci = null;
            LockHw();
            try
            {
                int resultCode = _hwInterface.GetVCIInfo(ref vci);
                if (resultCode != 0)
                {
                    IcsError hwException;
                    _hwInterface.GetErrorInfo(out hwException);
                    throw new HwException(resultCode, hwException);
                }
            }
            catch (HwException e)
            {
                Log.WriteErrorLogEvent("HwException caught in method GetVCIInfo. \nMessage: " + e.Message + "\nStacktrace: " + e.StackTrace, FILENAME);
                throw;
            }
            catch (Exception e)
            {
                Log.WriteErrorLogEvent("Unknown exception caught in method GetVCIInfo. \nMessage: " + e.Message + "\nStacktrace: " + e.StackTrace, FILENAME);
                throw new HwException(-1, "GetVCIInfo failed.");
            }
            finally
            {
                UnlockHw();                
            }

            // Built after the mutex is released, from the snapshot the call returned.
            return new VCIInfo(vci);
        }

        /// <summary>
        /// Returns the VCI information version, e.g. "1A".
        /// </summary>
        /// <returns>The VCI information version.</returns>
        public string GetVCIInformationVersion()
        {
            // Each accessor below makes a full GetVCIInfo call under the mutex. Reading several
            // fields this way costs one hardware call per field and can mix values from different
            // snapshots.
            return GetVCIInfo().VCIInformationVersion;
        }

        /// <summary>
        /// Returns the selected VCI channel with which messages are sent/received.
        /// </summary>
        /// <returns>
        /// A zero indexed number identifying the selected VCI channel. E.g. Zero-indexed 1 means the second.
        /// </returns>
        public short GetVCIChannelNumber()
        {
            return GetVCIInfo().VCIChannelNumber;
        }

        /// <summary>
        /// Gets the channel name.
        /// </summary>
        /// <returns>The (channel) name, e.g. "Ixrano Vehicle Communication Interface (AD1)"</returns>
        public string GetChannelName()
        {
            return GetVCIInfo().ChannelName;
        }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <returns>The unique serial number of the connected VCI hardware. All US standard serial numbers starts with the two letters "AD" followed by eight numbers  (AD12345678).</returns>
        public string GetSerialNumber()
        {
            return GetVCIInfo().SerialNumber;
        }

        /// <summary>
        /// Returns the firmware revision, e.g. "2F.15"
        /// </summary>
        /// <returns>The firmware revision</returns>
        public string GetFirmwareRevision()
        {
            return GetVCIInfo().FirmwareRevision;
        }
        /// <summary>
        /// Gets the hardware revision of the connected VCI. E.g. "1.4.9"
        /// </summary>
        /// <returns>The hardware revision</returns>
        public string GetHardwareRevision()
        {
            return GetVCIInfo().HardwareRevision;
        }

        /// <summary>
        /// Get the Interface Identity.
        /// </summary>
        /// <returns>The interface identity, e.g. "VCI-i 2.04, SN:AD12345678, HW-rev 1.4.9, FW-rev 2F.15"</returns>
        public string GetInterfaceIdentity()
        {
            return GetVCIInfo().InterfaceIdentity;
        }

        /// <summary>
        /// Returns the Api product version
        /// </summary>
        /// <returns>
        /// Product part of the SCOMM api build version, e.g. "0.5.57.2777"
        /// </returns>
        public string GetApiProductVersion()
        {
            return GetVCIInfo().ApiProductVersion;
        }

        /// <summary>
        /// Gets the SCOMM api dll version
        /// </summary>
        /// <returns>
        /// Dll part of the SCOMM api build version, e.g. "0.5.57.2777"
        /// </returns>
        public string GetApiDllVersion()
        {
            return GetVCIInfo().ApiDllVersion;
        }

        /// <summary>
        /// Gets the driver product version
        /// </summary>
        /// <returns>
        /// The driver's product version build number. E.g. "1.3.53.2761"
        /// </returns>
        public string GetDriverProductVersion()
        {
            return GetVCIInfo().DriverProductVersion;
        }

        /// <summary>
        /// Gets the driver dll version
        /// </summary>
        /// <returns>
        /// The driver's actual version build number. E.g. "1.3.53.2761"
        /// </returns>
        public string GetDriverDllVersion()
        {
            return GetVCIInfo().DriverDllVersion;
        }

        /// <summary>
        /// The name given as selected channel in vci configuration.
        /// </summary>
        /// <returns>E.g. "Diagnostic_Channel", "VCI1 on USB-2 (xxx)"</returns>
        public string GetConfiguredName()
        {
            return GetVCIInfo().ConfiguredName;
        }

        /// <summary>
        /// The connection type of the selected vci.
        /// </summary>
        /// <returns>e.g. "virtual", "local" or "remote"</returns>
        public ConnectionType GetConnectionType()
        {
            return GetVCIInfo().VCIConnectionType;
        }

        public string GetConnectionTypeStr()
        {
            // Local is reported as "cable" and Remote as "wireless". Any other value yields an
            // empty string.
            switch (GetConnectionType())
            {
                case ConnectionType.Virtual:
                    return "virtual";
                case ConnectionType.Local:
                    return "cable";
                case ConnectionType.Remote:
                    return "wireless";
                default:
                    return "";
            }
        }
        /// <summary>
        /// The channel quality
        /// </summary>
        /// <returns>An uint where each bit indicates a network quality. bit 0 means CAN is connected...(Bit 0=CAN 1=LIN 2=ISO/J1939 3=UART ...).</returns>
        public ulong GetChannelQuality()
        {
            return GetVCIInfo().ChannelQuality;
        }

        public string GetChannelQualityStr()
        {
            // If the helper returns 3, the text is "3 / 4".
            return Hardware.Enterprise.Utils.Tools.CalculateChannelQualityInt(GetChannelQuality()) + " / 4";
        }

        /// <summary>
        /// Gets the round trip time.
        /// </summary>
        /// <returns>The number of milliseconds for a send/respond cycle between this API and the dll</returns>
        public ulong GetRoundTripTime()
        {
            return GetVCIInfo().RoundTripTime;
        }

        /// <summary>
        /// Gets the USB key information, reading it from the hardware if not read before.
        /// </summary>
        /// <returns>The USB key information.</returns>
        public IcsUSBKeyInfo GetUSBKeyInfo()
        {
            // Takes no lock itself. Its callers in this class call LockHw first.
            if (_usbKeyInfo == null)
            {
                int resultCode = _hwInterface.GetUSBKeyInfo(ref _usbKeyInfo);
                if (resultCode != 0)
                {
                    IcsError hwException;
                    _hwInterface.GetErrorInfo(out hwException);
                    Log.WriteWarningLogEvent("Call to SCOMM method GetUSBKeyInfo failed. SCOMM errorcode: " + hwException.ErrorCode + ", SCOMM error message: " + hwException.What);
                    throw new HwException(resultCode, hwException);
                }
            }
            return _usbKeyInfo;
        }
        #endregion

        #region IUSB Methods
        public void ReadUsbKeyInfo()
        {
            try
            {
                LockHw();
                // Replaces the shared cache that GetUSBKeyInfo returns, for all instances.
                int resultCode = _hwInterface.GetUSBKeyInfo(ref _usbKeyInfo);
                if (resultCode != 0)
                {
                    IcsError hwException;
                    _hwInterface.GetErrorInfo(out hwException);
                    Log.WriteWarningLogEvent("Call to SCOMM method GetUSBKeyInfo failed. SCOMM errorcode: " + hwException.ErrorCode + ", SCOMM error message: " + hwException.What);
                    throw new HwException(resultCode, hwException);
                }
            }
            catch (HwException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Log.WriteErrorLogEvent("Unknown exception caught in method GetUSBKeyInfo. \nMessage: " + ex.Message + "\nStacktrace: " + ex.StackTrace, FILENAME);
                throw new HwException(-1, "GetUSBKeyInfo failed.");
            }
            finally
            {
                UnlockHw();
            }
        }

        /// <summary>
        /// determines whether [is one key inserted].
        /// </summary>
        /// <returns>		
        /// true on success.
        /// false if no key were found.
        /// An HwException is thrown if multiple keys were found.</returns>
        public bool IsOneKeyInserted()
        {
            try
            {
                LockHw();
                // There is no result-code check here, so exceptions from the property pass through
                // unwrapped.
                return _hwInterface.IsOneKeyInserted;
            }
            finally
            {
                UnlockHw();
            }
        }

        /// <summary>
        /// Gets the Tool ID (Serial number of the USB key).
        /// </summary>
        /// <returns>e.g. 0244</returns>
        public string GetKeyId()
        {
            try
            {
                LockHw();
                // GetUSBKeyInfo runs while this thread holds the mutex. A first read, or a read
                // after a failed one, therefore reaches the hardware under the lock.
                return GetUSBKeyInfo().SerialNo;                
            }
            finally
            {
                UnlockHw();
            }
        }
        /// <summary>
        /// Gets the Ixrano product ID (in US - FCID - Ixrano no. starting with S, ended with symbol.
        /// </summary>
        /// <returns>e.g. SAD23</returns>
        public string GetUsbIxranoId()
        {
            try
            {
                LockHw();
                return GetUSBKeyInfo().IxranoNo;
            }
            finally
            {
                UnlockHw();
            }
        }
        /// <summary>
        /// Gets the Battery status of the USB key
        /// </summary>
        /// <returns>
        /// 0 - no battery information available
        /// 1 - battery is ok
        /// 2 - battery is weak
        /// </returns>
        public int GetUsbBatteryStatus()
        {
            try
            {
                LockHw();
                return GetUSBKeyInfo().BatteryStatus;
            }
            finally
            {
                UnlockHw();
            }
        }
        /// <summary>
        /// Gets a value indicating whether the USB key is active (has been plugged in)
        /// </summary>
        /// <returns>
        /// false if the key has never been used
        /// true otherwise (has been in use with OpenTAP or SSVA for instance)
        /// </returns>
        public bool GetUsbActiveStatus()
        {
            try
            {
                LockHw();
                // Only a value of exactly 1 counts as active. Any other value, including other
                // non-zero ones, gives false.
                return (GetUSBKeyInfo().KeyActive == 1);
            }
            finally
            {
                UnlockHw();
            }
            
        }
        /// <summary>
        /// Gets the USB key time and date (YYMMDD - date, followed by T and HHMMSS - time).
        /// </summary>
        /// <returns>The time and date of the USB key.</returns>
        public string GetUsbKeyTimeAndDate()
        {
            try
            {
                LockHw();
                return GetUSBKeyInfo().DateTime;
            }
            finally
            {
                UnlockHw();
            }
        }
        /// <summary>
        /// Gets the USB type SN of the USB key.
        /// (0 = Software key, 8 = USB-2, 10 = VXDiag, 11 = SSVA, 100 = Eureka, 101 = HHT, 102 = EXpert+, 103 = DiCE, 104 = DiCE I.S., 105 = Bombardier, 106 = Vodia, 107 = Vodia DV4, 108 = VCI-03)
        /// </summary>
        /// <returns>see possible values above</returns>
        public int GetUsbKeyType()
        {
            try
            {
                LockHw();
                return GetUSBKeyInfo().KeyVersion;
            }
            finally
            {
                UnlockHw();
            }
        }

        /// <summary>
        /// Gets the (USB) key version number.
        /// </summary>
        /// <returns>1 for cherry keys, or any number for a software key. The number is either hardcoded in the license file, or assigned by the license server to a specific key</returns>
        public int GetUsbKeyVersion()
        {
            try
            {
                LockHw();
                return GetUSBKeyInfo().KeyVersion;
            }
            finally
            {
                UnlockHw();
            }
        }

        #endregion

        /// <summary>
        /// Only one thread at a time waits on the mutex, because the wait happens while holding
        /// _hwLockObject; other threads queue on the monitor. The mutex is recursive, so an owning
        /// thread gets it again at once and must call UnlockHw once for each LockHw.
        /// </summary>
        public static void LockHw()
        {
            lock (_hwLockObject)
            {
                _hwMutex.WaitOne();
            }
        }

        /// <summary>
        /// Uses a different monitor from LockHw on purpose. A thread blocked in WaitOne still holds
        /// _hwLockObject. If release needed that same monitor, the owner could never release and
        /// both threads would hang.
        /// </summary>
        public static void UnlockHw()
        {
            lock (_hwUnLockObject)
            {
                // ReleaseMutex throws if the calling thread does not own the mutex. Every UnlockHw
                // must therefore run on the thread that made the matching LockHw.
                _hwMutex.ReleaseMutex();
            }
        }

        #region ISyncronizable interface

        /// <summary>
        /// Called to tell a resource holder to allow the hw to be used 
        /// </summary>
        public void ResumeThread()
        {
            // Must be called on the thread that received SuspendThread, because the release needs
            // the owning thread.
            ResumeHwCommunication();
        }

        /// <summary>
        /// Called to tell a resource user that it can be to continue using the HW
        /// </summary>
        public void SuspendThread()
        {
            // Blocks until the mutex is free, then keeps it until ResumeThread runs on the same
            // thread.
            StopHwCommunication();
        }

        #endregion ISyncronizable interface
        /// <summary>
        /// Implementation of the dispose pattern for class HwHandler
        /// </summary>
        ~HwHandler()
        {
            Dispose(false);
        }

        /// <summary>
        /// Dispose method (see Dispose pattern)
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose pattern
        /// </summary>
        /// <param name="disposing">True when called from Dispose, false when called from the finalizer.</param>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            // Also runs from the finalizer. The flag limits unregistration to one call. It neither
            // releases the mutex nor clears the shared interface.
            CommunicationHandlerFactory.Instance.UnregisterAsSyncronizable("HW_INTERFACE");
            _disposed = true;

        }

    }
}
