/*
 * Exposes the VCI and USB-key functions of the native hardware object as CHardware methods that
 * return ScommHResult codes, together with CNetworkVCI, whose properties all throw. Each supported
 * call reaches the native object through the Native property and passes the native result through
 * Handle. Checks that fail on a false answer go through Assert, which looks first at the native
 * LastError, then at the answer, and falls back to Fail with a VCI2 error. Handle and Fail both
 * pass the code to a HardwareExceptionThrower, so the choice between throwing and returning is
 * made there. HResultException always escapes; other exceptions are turned into a result by
 * HandleException. The network-VCI, KWP and IO methods, among others, return EN_NOTIMPL.
 */
using System;
using System.Collections.Generic;
using ScommNative;
using Smapi.Batch;
using Smapi.Collections;
using Smapi.Config;
using Smapi.Ecus;
using Smapi.Errors;
using Smapi.FuncServices;
using Smapi.Hardware;
using Smapi.Hardware.VCIConfiguration;
using Smapi.Sops;
using Smapi.Types;
using Smapi.Utils;
namespace Smapi.Hardware
{
    partial class CHardware
    {
        /// <summary>
        /// Each argument, such as Native.HasVCICanFrames(), is evaluated before Assert runs, so the
        /// native query comes first and Assert's read of LastError sees the error of that same
        /// query.
        /// </summary>
        public virtual ScommHResult AssertHasVCICanFrames() => Assert(Native.HasVCICanFrames(), ScommHResult.EN_VCI_CANFRAME, "No CAN frames at the VCI.");
        public virtual ScommHResult AssertIsCanPowerConnectedToVCI() => Assert(Native.IsCanPowerConnectedToVCI(), ScommHResult.EN_VCI_CANPOWER, "No CAN power at the VCI.");
        public virtual ScommHResult AssertIsIxranoVCI() => Assert(Native.IsIxranoVCI(), ScommHResult.EN_VCI_ERROR, "The VCI is not an Ixrano VCI.");
        public virtual ScommHResult AssertOneKeyIsInserted() => Assert(Native.IsOneKeyInserted(), ScommHResult.EN_USBKEY_ERROR, "No USB key inserted.");
        /// <summary>
        /// The network VCI methods answer EN_NOTIMPL and set their out values to default: false for
        /// a bool, null for a reference.
        /// </summary>
        public virtual ScommHResult CheckConnectionToNetworkVCI(ICNetworkVCI networkVCI, out bool connectionUp) { connectionUp = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ClearStoredNetworkVCIs() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult DisconnectFromNetworkVCI(ICNetworkVCI networkVCI) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult DiscoverNetworkVCI(String deviceIpAddress, out ICNetworkVCI networkVCI) { networkVCI = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult DiscoverNetworkVCIs(out ICNetworkVCI[] networkVCIs) { networkVCIs = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult EraseVCIConfiguration() => Handle(ScommNative.VciConfiguration.Erase(Native));
        public virtual ScommHResult GenerateWEPEncryptionKeys(String passphrase, out String wepKey64_1, out String wepKey64_2, out String wepKey64_3, out String wepKey64_4, out String wepKey128)
        {
            string[] keys64;
            // keys64 must hold at least four entries, the four keys assigned below; with fewer,
            // the indexing throws IndexOutOfRangeException. SN_OK comes back whenever
            // GenerateWepKeys returns, so errors reach the caller only as exceptions.
            ScommNative.VciConfiguration.GenerateWepKeys(passphrase, out keys64, out wepKey128);
            wepKey64_1 = keys64[0];
            wepKey64_2 = keys64[1];
            wepKey64_3 = keys64[2];
            wepKey64_4 = keys64[3];
            return ScommHResult.SN_OK;
        }
        public virtual ScommHResult GenerateWPAEncryptionKeys(String passphrase, String ssid, out String wpaKey)
        {
            // There is no Handle call here: SN_OK comes back whenever GenerateWpaKey returns.
            wpaKey = ScommNative.VciConfiguration.GenerateWpaKey(passphrase, ssid);
            return ScommHResult.SN_OK;
        }
        /// <summary>
        /// The native query runs before LastError is read, so the error belongs to that query, and
        /// the out value is set even when Handle reports a failure.
        /// </summary>
        public virtual ScommHResult GetIfCanPowerIsConnectedToVCI(out bool powerConnected) { powerConnected = Native.IsCanPowerConnectedToVCI(); return Handle(Native.LastError.Code); }
        public virtual ScommHResult GetIfIxranoVCI(out bool isIxranoVCI) { isIxranoVCI = Native.IsIxranoVCI(); return Handle(Native.LastError.Code); }
        public virtual ScommHResult GetIfOneKeyIsInserted(out bool inserted) { inserted = Native.IsOneKeyInserted(); return Handle(Native.LastError.Code); }
        /// <summary>
        /// IsAvailable's answer is returned as given, with SN_OK; LastError is not read.
        /// </summary>
        public virtual ScommHResult GetIfVCIConfigurationIsAvailable(out bool result) { result = ScommNative.VciConfiguration.IsAvailable(Native); return ScommHResult.SN_OK; }
        public virtual ScommHResult GetIfVCIDriversAreUpdated(out bool updated) { updated = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetIfVCIFirmwareIsUpdated(out bool updated) { updated = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetIfVCIHasCanFrames(out bool hasCanFrames) { hasCanFrames = Native.HasVCICanFrames(); return Handle(Native.LastError.Code); }
        public virtual ScommHResult GetKWPCommParams(out CKWPCommParams kwpCommParams) { kwpCommParams = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetKWPCommParams(out ICKWPCommParams communicationParameters) { communicationParameters = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// The native count is cast to Int16; in the default unchecked context, a value beyond the
        /// Int16 range would wrap rather than throw.
        /// </summary>
        public virtual ScommHResult GetNrOfVCIChannels(out Int16 numberOfChannels) { numberOfChannels = (Int16)Native.NrOfChannels(); return Handle(Native.LastError.Code); }
        public virtual ScommHResult GetStoredNetworkVCIs(out ICNetworkVCI[] networkVCIs) { networkVCIs = default; return ScommHResult.EN_NOTIMPL; }
        public virtual unsafe ScommHResult GetUSBKeyInfo(out CUSBKeyInfo usbKeyInfo)
        {
            // info is a stack local whose address the native call fills; usbKeyInfo stays null
            // unless Handle gives SN_OK.
            _SC_UsbKeyInfo info;
            usbKeyInfo = null;
            ScommHResult hr = Handle(Native.GetUSBKeyInfo(&info));
            if (hr == ScommHResult.SN_OK)
            {
                // Each text field becomes a string read up to its first null character; the last
                // argument is always string.Empty.
                usbKeyInfo = new CUSBKeyInfo(new string(info.serialNo), new string(info.ixranoNo), new string(info.dateTime), info.rights, info.keyVersion, info.keyActive, info.batteryStatus, string.Empty);
            }
            return hr;
        }
        /// <summary>
        /// The interface overload delegates to the CUSBKeyInfo one, so both share its rule of
        /// giving null on failure.
        /// </summary>
        public virtual ScommHResult GetUSBKeyInfo(out ICUSBKeyInfo usbKeyInfo) { CUSBKeyInfo info; ScommHResult hr = GetUSBKeyInfo(out info); usbKeyInfo = info; return hr; }
        public virtual unsafe ScommHResult GetVCIInfo(out CVCIInfo vciInfo)
        {
            _SC_VCIInfo info;
            vciInfo = null;
            ScommHResult hr = Handle(Native.GetVCIInfo(&info));
            if (hr == ScommHResult.SN_OK)
            {
                // connectionType is cast to the ICVCIInfo.ConnectionType enum, and channelQuality
                // and roundTripTime to uint, with no range check.
                vciInfo = new CVCIInfo(info.channel, new string(info.name), new string(info.serialNo), new string(info.firmwareRevision), new string(info.hardwareRevision), new string(info.id),
                    new string(info.apiProductVersion), new string(info.apiDllVersion), new string(info.driverProductVersion), new string(info.driverDllVersion), new string(info.manufacturerName),
                    new string(info.deviceDescription), new string(info.secondDriverProductVersion), new string(info.secondDriverDllVersion), new string(info.secondDriverDllType),
                    new string(info.devicePhysicalPosition), new string(info.configuredName), (ICVCIInfo.ConnectionType)info.connectionType, (uint)info.channelQuality, (uint)info.roundTripTime);
            }
            return hr;
        }
        public virtual ScommHResult GetVCIInfo(out ICVCIInfo vciInfo) { CVCIInfo info; ScommHResult hr = GetVCIInfo(out info); vciInfo = info; return hr; }
        public virtual ScommHResult GetVCIInputIO(UInt32 portNumber, out ICHardware.VCIIOState state) { state = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetVCIInputIO(UInt32 portNumber, out UInt32 state) { state = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult LocateVCIHardware() => Handle(Native.LocateVCIHardware());
        /// <summary>
        /// pingTime holds whatever the native PingVCI writes, even when Handle reports an error.
        /// </summary>
        public virtual ScommHResult PingVCI(UInt32 timeoutTime, out UInt32 pingTime) => Handle(Native.PingVCI(timeoutTime, out pingTime));
        /// <summary>
        /// Reads the KVASER XML the VCI keeps; SN_MISSING when it holds no configuration.
        /// </summary>
        public virtual ScommHResult ReadVCIConfiguration(String configurationPassword, out ICVCIConfiguration vciConfiguration)
        {
            string xml;
            vciConfiguration = null;
            // The XML is parsed only when Handle gives SN_OK; on any other result,
            // vciConfiguration stays null and that result is returned.
            ScommHResult hr = Handle(ScommNative.VciConfiguration.Read(Native, configurationPassword, out xml));
            if (hr == ScommHResult.SN_OK)
            {
                CVCIConfiguration configuration = new CVCIConfiguration();
                // A read that succeeds but cannot be loaded becomes
                // EN_FAILED_TO_INTERPRET_READ_VCI_CONFIG through Fail, and vciConfiguration stays
                // null.
                if (!configuration.LoadFromString(xml))
                {
                    return Fail(ScommHResult.EN_FAILED_TO_INTERPRET_READ_VCI_CONFIG, "The configuration read from the VCI cannot be interpreted.");
                }
                vciConfiguration = configuration;
            }
            return hr;
        }
        public virtual ScommHResult ReinitVCILibrary() => Handle(Native.ReinitVCILibrary());
        public virtual ScommHResult RemoveStoredNetworkVCI(ICNetworkVCI networkVCI) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SelectPoweredIxranoVCI() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetConnectToNetworkVCI(ref ICNetworkVCI networkVCI) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetKWPCommParams(CKWPCommParams kwpCommParams) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetKWPCommParams(ICKWPCommParams communicationParameters) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetNetworkVCIConnectionPassword(ref ICNetworkVCI networkVCI, String connectionPassword) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetVCIChannel(Int16 vciChannel) => Handle(Native.SetVCIChannel(vciChannel));
        public virtual ScommHResult SetVCIChannel(String serialNumber, String deviceSubChannel) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetVCIOutputIO(UInt32 portNumber, ICHardware.VCIIOState state) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetVCIOutputIO(UInt32 portNumber, UInt32 state) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult StoreNetworkVCI(ICNetworkVCI networkVCI) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult TryConnectToNetworkVCI(ICNetworkVCI networkVCI, UInt32 timeout, UInt32 pollIntervalTime) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult WriteVCIConfiguration(String configurationPassword, ICVCIConfiguration vciConfiguration)
        {
            string xml = null;
            CVCIConfiguration configuration = vciConfiguration as CVCIConfiguration;
            // Only a CVCIConfiguration can be written. Null, any other ICVCIConfiguration
            // implementation, or a WriteToXml that returns false fails here before the VCI is
            // touched.
            if (configuration == null || !configuration.WriteToXml(out xml))
            {
                return Fail(ScommHResult.EN_WRITING_INVALID_VCI_CONFIG, "The VCI configuration is not valid.");
            }
            return Handle(ScommNative.VciConfiguration.Write(Native, configurationPassword, xml));
        }
        /// <summary>
        /// Writes the configuration a new CVCIConfiguration holds.
        /// </summary>
        public virtual ScommHResult WriteVCIDefaultConfiguration(String configurationPassword) => WriteVCIConfiguration(configurationPassword, new CVCIConfiguration());
        /// <summary>
        /// These properties drop the result code of the Get method they call. When Handle returns
        /// an error instead of throwing, the property still gives the value the native call
        /// produced.
        /// </summary>
        public virtual Int16 NrOfVCIChannels { get { Int16 result; GetNrOfVCIChannels(out result); return result; } }
        /// <summary>
        /// VCIChannel is write-only and drops the result of SetVCIChannel.
        /// </summary>
        public virtual Int16 VCIChannel { set { SetVCIChannel(value); } }
        public virtual bool HasVCICanFrames { get { bool result; GetIfVCIHasCanFrames(out result); return result; } }
        public virtual bool IsCanPowerConnectedToVCI { get { bool result; GetIfCanPowerIsConnectedToVCI(out result); return result; } }
        public virtual bool IsIxranoVCI { get { bool result; GetIfIxranoVCI(out result); return result; } }
        public virtual bool IsOneKeyInserted { get { bool result; GetIfOneKeyIsInserted(out result); return result; } }

        /// <summary>
        /// Native calls Objects.Get on each access rather than keeping the object.
        /// </summary>
        private unsafe ScommNative.Hardware Native => Objects.Get<ScommNative.Hardware>(_nativeInterface);

        /// <summary>
        /// A native result through the hardware error handling: SN_OK passes, others throw or come
        /// back as configured.
        /// </summary>
        private ScommHResult Handle(int hr)
        {
            HardwareExceptionThrower thrower = new HardwareExceptionThrower(this);
            try
            {
                // A new thrower is made for each call. If op_Assign returns without throwing, the
                // result is SN_OK whatever hr was, so the thrower alone decides what counts as a
                // failure.
                thrower.op_Assign(hr);
            }
            catch (HResultException)
            {
                // HResultException is rethrown so that the general catch below does not turn it
                // into a return code.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception becomes a return code through HandleException.
                return HandleException(ex);
            }
            return ScommHResult.SN_OK;
        }

        private ScommHResult Fail(ScommHResult hr, string message)
        {
            HardwareExceptionThrower thrower = new HardwareExceptionThrower(this);
            try
            {
                thrower.Message = message;
                // Each failure raised here carries group VCI2 and action NoAction along with the
                // message.
                thrower.ErrorGroup = Smapi.Errors.ErrorGroup.VCI2;
                thrower.ErrorAction = Smapi.Errors.ErrorAction.NoAction;
                thrower.CreateError(hr);
            }
            catch (HResultException)
            {
                throw;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            // When CreateError does not throw, the failure code itself comes back, for example
            // EN_VCI_CANPOWER from AssertIsCanPowerConnectedToVCI.
            return hr;
        }

        private ScommHResult Assert(bool condition, ScommHResult failure, string message)
        {
            int hr = Native.LastError.Code;
            // A pending native error wins over the condition. With LastError 0, a false answer
            // gives Fail(failure, message) and a true answer gives SN_OK; a non-zero code gives
            // Handle(code) whatever the answer.
            return hr != 0 ? Handle(hr) : condition ? ScommHResult.SN_OK : Fail(failure, message);
        }
    }
    partial class CNetworkVCI
    {
        public unsafe CNetworkVCI(ICS_NetworkVCI* nativeInterface) : base(nativeInterface) { }
        /// <summary>
        /// Reading any property of this class throws Unsupported.Error; only the constructor, which
        /// passes the pointer on to the base class, does work of its own.
        /// </summary>
        public virtual ICNetworkVCI.AccessibilityType Accessibility => throw Unsupported.Error;
        public virtual String ClientIpAddress => throw Unsupported.Error;
        public virtual String ConfiguredName => throw Unsupported.Error;
        public virtual String DeviceIpAddress => throw Unsupported.Error;
        public virtual String EANNumber => throw Unsupported.Error;
        public virtual String FirmwareVersion => throw Unsupported.Error;
        public virtual String SerialNumber => throw Unsupported.Error;
        public virtual UInt32 ConnectionPasswordLength => throw Unsupported.Error;
        public virtual ICNetworkVCI.UsageType Usage => throw Unsupported.Error;
        public virtual bool IsIxranoVCI => throw Unsupported.Error;
        public virtual bool IsStored => throw Unsupported.Error;
        public virtual bool RequestConnection => throw Unsupported.Error;
    }
}
