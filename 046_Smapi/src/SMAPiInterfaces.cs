/*
 * Declares the managed contracts for a communication layer: an int-backed result-code enum, and
 * interfaces for function services, VCI hardware and USB keys, network VCIs, VCI configuration
 * with its encryption settings, and a base with an updated flag. Every ICHardware method except
 * GetErrorInfo returns a ScommHResult instead of throwing, and its data comes back through out or
 * ref parameters, so a caller checks the code before using an out value. Network VCIs and
 * configuration objects come out of ICHardware calls. They are changed through Set methods that
 * each return their own code, then stored, connected or written back through ICHardware again.
 */
using System;
using System.Runtime.InteropServices;

namespace Smapi
{
    namespace Errors
    {
        /// <summary>
        /// Holds both the COM-style codes and the layer's own codes in one int enum. Casting an
        /// unlisted code to ScommHResult still compiles and prints as a bare number, so
        /// Enum.IsDefined is the way to tell known from unknown values.
        /// </summary>
        public enum ScommHResult
        {
            /// <summary>
            /// These five values run from -536870806 down to -536870810. They continue the run of
            /// EN_INI and EN_CREATE entries at the end of the enum, which starts at -536870801. C#
            /// accepts duplicate enum values without complaint, so check both ends of the enum
            /// before choosing a new number in this range.
            /// </summary>
            EN_INI_DL_ERR = -536870806,
            EN_INI_DEV_ERR = -536870807,
            EN_CREATE_AL_ERR = -536870808,
            EN_CREATE_TL_ERR = -536870809,
            EN_CREATE_DL_ERR = -536870810,
            EN_WHAT = -536870912,
            /// <summary>
            /// Under the HRESULT sign convention, only negative values mean failure. A check such
            /// as (int)result &lt; 0 therefore passes SN_FUNCTION_ERROR (3) and
            /// SN_FUNCTION_FAILED_RESULT (4) as if they were successes, so compare against SN_OK
            /// when only full success will do.
            /// </summary>
            SN_FUNCTION_FAILED_RESULT = 4,    // 0x00000004
            SN_FUNCTION_ERROR = 3,
            SN_MISSING = 2,
            SN_FALSE = 1,
            /// <summary>
            /// SN_OK is 0, which is also default(ScommHResult), so an uninitialized result variable
            /// reads as success.
            /// </summary>
            SN_OK = 0,
            /// <summary>
            /// This run holds the standard COM failure codes, whose hex forms are noted beside
            /// several of them. They can be compared directly with Marshal.GetHRForException
            /// results or with COMException.HResult values.
            /// </summary>
            CO_EN_DLLNOTFOUND = -2147221000,
            CO_EN_NOTINITIALIZED = -2147221008,
            CLASS_EN_NOAGGREGATION = -2147221232,
            REGDB_EN_CLASSNOTREG = -2147221164,
            EN_UNEXPECTED = -2147418113,  // 0x8000FFFF
            CO_EN_FAILEDTOCREATEFILE = -2147220972,
            EN_ABORT = -2147467260, // 0x80004004
            EN_NOINTERFACE = -2147467262, // 0x80004002
            EN_NOTIMPL = -2147467263, // 0x80004001
            EN_POINTER = -2147467261, // 0x80004003
            EN_ACCESSDENIED = -2147024891,// 0x80070005
            EN_INVALIDARG = -2147024809,// 0x80070057
            EN_FAIL = -2147467259,// 0x80004005
            /// <summary>
            /// These five codes form an unbroken run from -530579455 up to -530579451. It is the
            /// only group in this enum whose values start with -5305.
            /// </summary>
            EN_VCI_CANFRAME = -530579451,
            EN_VCI_CANPOWER = -530579452,
            EN_VCI_ERROR = -530579453,
            EN_USBKEY_NOACCESS = -530579454,
            EN_USBKEY_ERROR = -530579455,
            /// <summary>
            /// These twelve entries cover every value from -531627184 to -531627173 with no gaps.
            /// </summary>
            EN_SIM_FILE_VERSION_ERROR = -531627173,
            EN_SIM_FILE_ERROR = -531627174,
            EN_SIM_REQUEST_MISSING = -531627175,
            EN_SIM_REQUEST_DATA = -531627176,
            EN_SIM_RESPONSE_MISSING = -531627177,
            EN_SIM_FILE_TYPE_ERROR = -531627178,
            EN_SIM_SCALING_ERROR = -531627179,
            EN_SIM_FILE_MISSING = -531627180,
            EN_SIM_INTERNAL_ERROR = -531627181,
            EN_SIM_RESPONSE_TYPE_ERROR = -531627182,
            EN_SIM_RESPONSE_SENDING_ERROR = -531627183,
            EN_SIM_THREAD_RUNNING_ERROR = -531627184,
            /// <summary>
            /// The ARC group is not contiguous: it has runs at -531627264..-531627261,
            /// -531627248..-531627239, -531627232..-531627231 and -531627200..-531627199.
            /// </summary>
            EN_ARC_UNEXPECTED_CONF = -531627199,
            EN_ARC_INVALID_MSG = -531627200,
            EN_ARC_INTERNAL_ERROR = -531627231,
            EN_ARC_FAILED_SETTING_PROPERTY = -531627232,
            EN_ARC_ZERO_LENGTH_DATA = -531627239,
            EN_ARC_GENERAL_ERROR = -531627240,
            EN_ARC_TRANSPORT_NOT_CONN = -531627241,
            EN_ARC_ILLEGAL_REQ_DATA = -531627242,
            EN_ARC_ZERO_LENGTH_REQ = -531627243,
            EN_ARC_WAITING_FOR_CONF = -531627244,
            EN_ARC_APPL_LAYER_BUSY = -531627245,
            EN_ARC_MSG_TRANS_DISABLED = -531627246,
            EN_ARC_INTERRUPTED = -531627247,
            EN_ARC_ILLEGAL_RESPONSE = -531627248,
            EN_ARC_RP_TO = -531627261,
            EN_ARC_IND_TO = -531627262,
            EN_ARC_FF_IND_TO = -531627263,
            EN_ARC_CONF_TO = -531627264,
            /// <summary>
            /// These fourteen codes fill -531627520 through -531627507 exactly, one per value.
            /// </summary>
            EN_N_DATALINK_CONFIRMATION_ERROR = -531627507,
            EN_N_TRANSPORT_GENERAL_ERROR = -531627508,
            EN_N_DATALINK_NOT_CONN = -531627509,
            EN_N_FAILED_ACCESS_MUTEX = -531627510,
            EN_N_INVALID_INTERFACE_SUPPLIED = -531627511,
            EN_N_NOT_IMPL = -531627512,
            EN_N_TRP_INVALID_PARAMS = -531627513,
            EN_N_TRP_BUSY = -531627514,
            EN_N_WFT_OVRN = -531627515,
            EN_N_UNEXP_PDU = -531627516,
            EN_N_WRONG_SN = -531627517,
            EN_N_TIMEOUT_Cr = -531627518,
            EN_N_TIMEOUT_Bs = -531627519,
            EN_N_TIMEOUT_A = -531627520,
            /// <summary>
            /// These thirty-six entries cover -531627760 through -531627725 with no gaps or
            /// repeats.
            /// </summary>
            EN_KVASER_UNKNOWN_ERROR = -531627725,
            EN_KVASER_SCRIPT_FAIL = -531627726,
            EN_KVASER_MEMO_FAIL = -531627727,
            EN_KVASER_CONFIG = -531627728,
            EN_KVASER_CRC = -531627729,
            EN_KVASER_DISK = -531627730,
            EN_KVASER_HOST_FILE_ERROR = -531627731,
            EN_KVASER_DEVICE_FILE_ERROR = -531627732,
            EN_KVASER_NOT_IMPLEMENTED = -531627733,
            EN_KVASER_NO_ACCESS = -531627734,
            EN_KVASER_NO_CARD = -531627735,
            EN_KVASER_NO_CONFIGMGR = -531627736,
            EN_KVASER_DRIVERFAILED = -531627737,
            EN_KVASER_DRIVERLOAD = -531627738,
            EN_KVASER_NOT_SUPPORTED = -531627739,
            EN_KVASER_INIFILE = -531627740,
            EN_KVASER_INVALID_PARAMS = -531627741,
            EN_KVASER_NO_LICENSE = -531627742,
            EN_KVASER_NO_REGISTER_DATA = -531627743,
            EN_KVASER_DEVIOCTRL_FAILED = -531627744,
            EN_KVASER_KERNEL_DLL_NOT_FOUND = -531627745,
            EN_KVASER_INIT_DLL = -531627746,
            EN_KVASER_DLL_WRONG_VERSION = -531627747,
            EN_KVASER_DLL_NOT_FOUND = -531627748,
            EN_KVASER_HW_ERROR = -531627749,
            EN_KVASER_TX_OVFL = -531627750,
            EN_KVASER_MODE_NOT_SUPPORTED = -531627751,
            EN_KVASER_INVALID_HANDLE = -531627752,
            EN_KVASER_NO_HANDLES = -531627753,
            EN_KVASER_NOT_INITIALIZED = -531627754,
            EN_KVASER_TIMEOUT = -531627755,
            EN_KVASER_NO_MEMORY = -531627756,
            EN_KVASER_DEVICE_NOT_FOUND = -531627757,
            EN_KVASER_NO_MESSAGES = -531627758,
            EN_KVASER_NO_DEVICE_CONNECTED = -531627759,
            EN_KVASER_GENERAL_ERROR = -531627760,
            /// <summary>
            /// These five codes fill -531627776 through -531627772.
            /// </summary>
            EN_DRC_API_NOT_FOUND = -531627772,
            EN_DRC_NOT_STARTED = -531627773,
            EN_DRC_NOT_OPENED = -531627774,
            EN_DRC_NOT_INITIATED = -531627775,
            EN_DRC_INVALID_PARAMS = -531627776,
            EN_BATCH_EXECUTION = -536805377,
            /// <summary>
            /// These four codes are consecutive, from -536869962 up to -536869959.
            /// </summary>
            EN_SOPS_PRODUCT = -536869959,
            EN_SOPS_ALL_ZERO = -536869960,
            EN_SOPS_CORRUPT = -536869961,
            EN_SOPS_SCOMM_INTERNAL = -536869962,
            /// <summary>
            /// The PSM group has gaps: -536870012..-536870007, -536870000..-536869995 and
            /// -536869984..-536869982.
            /// </summary>
            EN_PSM_UNKNOWN_MODE = -536869982,
            EN_PSM_ECU_DATA_CORRUPT = -536869983,
            EN_PSM_ECU_COMM = -536869984,
            EN_PSM_INCOMPATIBLE_ECU = -536869995,
            EN_PSM_ILLEGAL_ECU = -536869996,
            EN_PSM_MISSING_VALUE_IN_SPEC = -536869997,
            EN_PSM_ILLEGAL_VALUE_IN_SPEC = -536869998,
            EN_PSM_UNKNOWN_ECU = -536869999,
            EN_PSM_NOT_SUPPORTED = -536870000,
            EN_PSM_SOPS_DLL_MISSING = -536870007,
            EN_PSM_ILLEGAL_SOPS = -536870008,
            EN_PSM_SCOMM_INTERNAL = -536870009,
            EN_PSM_MATRIX_SCRIPT = -536870010,
            EN_PSM_MATRIX_INTERNAL = -536870011,
            EN_PSM_INTERNAL = -536870012,
            /// <summary>
            /// The eighty entries from here to EN_ECU_ID_DATA_ERR cover every value from -536870715
            /// down to -536870794. Inserting a code inside that span would collide with an existing
            /// name.
            /// </summary>
            EN_LICENSE_UPDATE_FILE_ERROR = -536870715,
            EN_INSTALL_PRIOR_LICENSE = -536870716,
            EN_LICENSE_UPDATE_ALLREADY_INSTALLED = -536870717,
            EN_NETWORK_VCI_SERVICE_NOT_RUNNING = -536870718,
            EN_NO_SOFTWARE_LICENSE_CONTAINER = -536870719,
            EN_VCI_NOT_LOCALLY_CONNECTED = -536870720,
            EN_VCI_NOT_POSSIBLE_TO_CONFIGURE = -536870721,
            EN_VCI_COULD_NOT_BE_OPENED_FOR_CONFIG = -536870722,
            EN_WRITING_INVALID_VCI_CONFIG = -536870723,
            EN_FAILED_TO_INTERPRET_READ_VCI_CONFIG = -536870724,
            EN_READ_INVALID_VCI_CONFIG = -536870725,
            EN_WRONG_PASSWORD_FOR_VCI_CONFIG = -536870726,
            EN_ALREADY_ACTIVATED = -536870727,
            EN_ACTIVATION_ERROR = -536870728,
            EN_SCOMM_CONFIG_MISSING_FILE = -536870729,
            EN_SCOMM_CONFIG_MISSING_DATA = -536870730,
            EN_FAILED_TO_CREATE_SCOMMCONFIGURATIONHANDLER = -536870731,
            EN_FAILED_TO_CREATE_LICENSEHANDLER = -536870732,
            EN_FAILED_TO_RETREIVE_LICENSES = -536870733,
            EN_LICENSE_IS_NOT_USABLE = -536870734,
            EN_UNABLE_TO_CONNECT_TO_NETWORK_VCI = -536870735,
            EN_TOO_MANY_STORED_NETWORK_VCIS = -536870736,
            EN_COULD_NOT_LOAD_AND_SETUP_KVRLIB = -536870737,
            EN_WRONG_NETWORK_VCI_CONNECTION_PASSWORD = -536870738,
            EN_CAN_INTERFACE_NOT_AVAILABLE = -536870739,
            EN_NOT_ALLOWED_WHEN_DISCONNECTED_FROM_CAN = -536870740,
            EN_BUSY_EXECUTING_INTERNAL_FUNCTION = -536870741,
            EN_NOT_SUPPORTED_IN_BATCH_MODE = -536870742,
            EN_NOT_SUPPORTED_IN_DEMO_MODE = -536870743,
            EN_ECU_FUNCTION_BUSY = -536870744,
            EN_ERROR_IN_DEPENDENCY_DATA = -536870745,
            EN_MIXED_ID_TYPES_IN_DYNAMIC_ID = -536870746,
            EN_TOO_MANY_PARAMS_IN_DYNAMIC_ID = -536870747,
            EN_DYNAMIC_ID_NOT_DEFINED = -536870748,
            EN_XML_ERROR_IN_DYNAMIC_ID = -536870749,
            EN_ERROR_IN_KWPSERVICE_DEFINITION = -536870750,
            EN_ECU_ID_VALUE_ERR = -536870751,
            EN_XML_ERROR_IN_PARAMETER_DATA = -536870752,
            EN_TYPE_OF_ID_NOT_IMPL = -536870753,
            EN_ERROR_IN_FREEZE_FRAME_DATA = -536870754,
            EN_XML_ERROR_IN_FREEZE_FRAME_DATA = -536870755,
            EN_ERROR_IN_DUTYCYCLE_FORMAT_DATA = -536870756,
            EN_XML_ERROR_IN_DUTYCYCLE_DATA = -536870757,
            EN_FAILED_TO_CREATE_KWP_LOGG_FILES = -536870758,
            EN_NOT_ALLOWED_WHEN_CONNECTED_TO_CAN = -536870759,
            EN_PF_FAILED_TO_CREATE_PSM_INSTANCE = -536870760,
            EN_PF_FAILED_TO_LOAD_PSM_FACTORY = -536870761,
            EN_ID_MISSING_IN_ECU_SCALING = -536870762,
            EN_CREATE_SIM_FILE_ERROR = -536870763,
            EN_PF_BLOCKED_KEY = -536870764,
            EN_XML_KWP_DATA_SCALING_ERROR = -536870765,
            EN_XML_KWP_VALUE_DATA_TYPE_ERROR = -536870766,
            EN_XML_KWP_VALUE_DATA_IND_ERROR = -536870767,
            EN_PF_FAILED_TO_CREATE_COMPONENTS = -536870768,
            EN_PF_FAILED_TO_INIT_SSK = -536870769,
            EN_PF_FAILED_TO_LOAD_SSK_COMPONENT = -536870770,
            EN_PF_FAILED_TO_LOAD_SSK_FACTORY = -536870771,
            EN_PF_MISSING_USB_KEY = -536870772,
            EN_PF_FAILED_TO_CREATE_PRODUCT = -536870773,
            EN_PF_FAILED_TO_CREATE_WORKMANGER = -536870774,
            EN_ECU_WRITE_CHECKSUM_ERROR = -536870775,
            EN_SEVERAL_POWERED_VCI2 = -536870776,
            EN_XML_MISSING_ECURESET = -536870777,
            EN_XML_MISSING_FINGERPRINT = -536870778,
            EN_XML_MISSING_DATA = -536870779,
            EN_XML_MISSING_MODES = -536870780,
            EN_XML_MISSING_SESSIONS = -536870781,
            EN_ECU_VALUE_GT_SCALING = -536870782,
            EN_INVALID_BCD_DATA = -536870783,
            EN_ECU_VALUE_GT_BITFIELD = -536870784,
            EN_MISSING_GENERIC_KWP_DATA = -536870785,
            EN_ECU_NOT_ENOUGH_DATA = -536870786,
            EN_ECU_SCALING_NOTIMPL = -536870787,
            EN_ECU_SCALING_ERR = -536870788,
            EN_XML_MISSING_SECACC_KEY = -536870789,
            EN_XML_MISSING_KWPSERVICE = -536870790,
            EN_XML_MISSING_TESTSTEP = -536870791,
            EN_ECU_ID_SCALING_NOTIMPL = -536870792,
            EN_ECU_ID_SCALING_ERR = -536870793,
            EN_ECU_ID_DATA_ERR = -536870794,
            /// <summary>
            /// These five continue the run at the top of the enum. Together they span -536870801 to
            /// -536870810.
            /// </summary>
            EN_INI_AL_PROP_ERR = -536870801,
            EN_INI_AL_ERR = -536870802,
            EN_INI_TL_ERR = -536870803,
            EN_CREATE_SIM_ERR = -536870804,
            EN_INI_CAN_ERR = -536870805,

        }
    }
    
    namespace FuncServices
    {
        /// <summary>
        /// Exposes function-level services. Each one reports its outcome as a ScommHResult rather
        /// than throwing.
        /// </summary>
        public interface ICFuncServices : ICBaseInterface
        {
            /// <summary>
            /// This is paired with EnableNormalMessageTransmission. Nothing in the contract ties
            /// the two together, so the caller decides when, or whether, to re-enable.
            /// </summary>
            Errors.ScommHResult DisableNormalMessageTransmission();
            Errors.ScommHResult EnableNormalMessageTransmission();
            /// <summary>
            /// Sends a caller-built request as raw bytes to one address under the chosen protocol.
            /// The reply is handed back as an ICResponses object through the out parameter, which
            /// should be read only after checking the returned code.
            /// </summary>
            Errors.ScommHResult GeneralRequest(ProtocolType protocol, Byte address, Byte[] request, out Batch.ICResponses responses);
            /// <summary>
            /// The DTC list comes back through the out parameter. Its contents are meaningful only
            /// when the returned code indicates success.
            /// </summary>
            Errors.ScommHResult ReadConfirmedEmissionDTCs(out Collections.DtcArrayList dtcList);
        }

    }
    
    namespace Hardware
    {
        /// <summary>
        /// Reaches the VCI hardware, USB key, network VCIs and stored VCI configuration. Several
        /// facts come in three forms: a bool property, an obsolete Assert method, and a GetIf
        /// method that pairs a result code with an out bool.
        /// </summary>
        public interface ICHardware : ICBaseInterface
        {
            Errors.ScommHResult GetUSBKeyInfo(out ICUSBKeyInfo usbKeyInfo);
            /// <summary>
            /// This is the concrete-class overload kept beside the ICUSBKeyInfo version. Calling it
            /// produces a compiler warning because of Obsolete.
            /// </summary>
            [Obsolete]
            Errors.ScommHResult GetUSBKeyInfo(out CUSBKeyInfo usbKeyInfo);
            /// <summary>
            /// MarshalAs U1 makes the getter's boolean cross the interop boundary as a single byte
            /// rather than the wider default boolean form.
            /// </summary>
            bool IsOneKeyInserted { [return: MarshalAs(UnmanagedType.U1)] get; }
            [Obsolete]
            Errors.ScommHResult AssertOneKeyIsInserted();
            /// <summary>
            /// Unlike the bool property, this method gives back a ScommHResult, so a failed query
            /// can be told apart from a plain false.
            /// </summary>
            Errors.ScommHResult GetIfOneKeyIsInserted(out bool inserted);
            Int16 NrOfVCIChannels { get; }
            /// <summary>
            /// Returns the same count as NrOfVCIChannels, but through an out value with a result
            /// code.
            /// </summary>
            Errors.ScommHResult GetNrOfVCIChannels(out Int16 numberOfChannels);
            /// <summary>
            /// This property is set-only, so the current channel cannot be read back through it.
            /// The SetVCIChannel overloads replace it and also return a result code.
            /// </summary>
            [Obsolete]
            Int16 VCIChannel { set; }
            /// <summary>
            /// This overload selects a channel by serial number and device sub-channel string,
            /// while the next one takes a channel index.
            /// </summary>
            Errors.ScommHResult SetVCIChannel(String serialNumber, String deviceSubChannel);
            Errors.ScommHResult SetVCIChannel(Int16 vciChannel);
            Errors.ScommHResult GetVCIInfo(out ICVCIInfo vciInfo);
            [Obsolete]
            Errors.ScommHResult GetVCIInfo(out CVCIInfo vciInfo);
            /// <summary>
            /// The two overloads differ only in the type of the out parameter. A call using "out
            /// var" is therefore ambiguous and will not compile; declare the variable's type
            /// explicitly.
            /// </summary>
            Errors.ScommHResult GetVCIInputIO(UInt32 portNumber, out VCIIOState state);
            Errors.ScommHResult GetVCIInputIO(UInt32 portNumber, out UInt32 state);
            /// <summary>
            /// VCIIOState has uint as its underlying type and Active = 1, so passing
            /// VCIIOState.Active or 1u to these overloads describes the same state.
            /// </summary>
            Errors.ScommHResult SetVCIOutputIO(UInt32 portNumber, VCIIOState state);
            Errors.ScommHResult SetVCIOutputIO(UInt32 portNumber, UInt32 state);
            bool IsIxranoVCI { [return: MarshalAs(UnmanagedType.U1)] get; }
            [Obsolete]
            Errors.ScommHResult AssertIsIxranoVCI();
            Errors.ScommHResult GetIfIxranoVCI(out bool isIxranoVCI);
            bool IsCanPowerConnectedToVCI { [return: MarshalAs(UnmanagedType.U1)] get; }
            [Obsolete]
            Errors.ScommHResult AssertIsCanPowerConnectedToVCI();
            Errors.ScommHResult GetIfCanPowerIsConnectedToVCI(out bool powerConnected);
            bool HasVCICanFrames { [return: MarshalAs(UnmanagedType.U1)] get; }
            [Obsolete]
            Errors.ScommHResult AssertHasVCICanFrames();
            Errors.ScommHResult GetIfVCIHasCanFrames(out bool hasCanFrames);
            /// <summary>
            /// The out pingTime is paired with a timeoutTime input. Their unit is not stated in the
            /// signature.
            /// </summary>
            Errors.ScommHResult PingVCI(UInt32 timeoutTime, out UInt32 pingTime);
            /// <summary>
            /// The interface overload returns ICKWPCommParams, while the obsolete one fills a
            /// concrete CKWPCommParams. A read-modify-write goes through Get, then the property
            /// setters, then SetKWPCommParams.
            /// </summary>
            Errors.ScommHResult GetKWPCommParams(out ICKWPCommParams communicationParameters);
            [Obsolete]
            Errors.ScommHResult GetKWPCommParams(out CKWPCommParams kwpCommParams);
            Errors.ScommHResult SetKWPCommParams(ICKWPCommParams communicationParameters);
            [Obsolete]
            Errors.ScommHResult SetKWPCommParams(CKWPCommParams kwpCommParams);
            Errors.ScommHResult SelectPoweredIxranoVCI();
            Errors.ScommHResult ReinitVCILibrary();
            Errors.ScommHResult GetIfVCIFirmwareIsUpdated(out bool updated);
            Errors.ScommHResult GetIfVCIDriversAreUpdated(out bool updated);
            /// <summary>
            /// Bundles several startup checks in one call. It takes allowed permissions, returns
            /// the key serial number, marshals selectVCI as one byte and takes a tester address. No
            /// non-obsolete replacement is declared in this interface.
            /// </summary>
            [Obsolete]
            Errors.ScommHResult CheckApplicationStartConditions(byte[] allowedPermissions,
                                                                out String keySerialNumber,
                                                                [MarshalAs(UnmanagedType.U1)] bool selectVCI,
                                                                byte testerAddress);
            /// <summary>
            /// Discovery returns an array of ICNetworkVCI. Those instances are what the store,
            /// remove, password and connect methods below expect as arguments.
            /// </summary>
            Errors.ScommHResult DiscoverNetworkVCIs(out ICNetworkVCI[] networkVCIs);
            Errors.ScommHResult DiscoverNetworkVCI(String deviceIpAddress, out ICNetworkVCI networkVCI);
            Errors.ScommHResult GetStoredNetworkVCIs(out ICNetworkVCI[] networkVCIs);
            Errors.ScommHResult StoreNetworkVCI(ICNetworkVCI networkVCI);
            Errors.ScommHResult RemoveStoredNetworkVCI(ICNetworkVCI networkVCI);
            Errors.ScommHResult ClearStoredNetworkVCIs();
            /// <summary>
            /// ICNetworkVCI exposes only getters, so the ref parameter is how this signature lets
            /// the callee hand back a different instance. Read the caller's variable again after
            /// the call.
            /// </summary>
            Errors.ScommHResult SetNetworkVCIConnectionPassword(ref ICNetworkVCI networkVCI, String connectionPassword);
            Errors.ScommHResult SetConnectToNetworkVCI(ref ICNetworkVCI networkVCI);
            /// <summary>
            /// Takes an overall timeout and a poll interval. The unit of both is not specified
            /// here.
            /// </summary>
            Errors.ScommHResult TryConnectToNetworkVCI(ICNetworkVCI networkVCI, UInt32 timeout, UInt32 pollIntervalTime);
            Errors.ScommHResult CheckConnectionToNetworkVCI(ICNetworkVCI networkVCI, out bool connectionUp);
            Errors.ScommHResult DisconnectFromNetworkVCI(ICNetworkVCI networkVCI);
            /// <summary>
            /// The configuration object and its Set methods are reached through
            /// ReadVCIConfiguration; WriteVCIConfiguration sends an object back. Both calls take a
            /// configuration password.
            /// </summary>
            Errors.ScommHResult ReadVCIConfiguration(String configurationPassword, out VCIConfiguration.ICVCIConfiguration vciConfiguration);
            Errors.ScommHResult WriteVCIConfiguration(String configurationPassword, VCIConfiguration.ICVCIConfiguration vciConfiguration);
            Errors.ScommHResult WriteVCIDefaultConfiguration(String configurationPassword);
            Errors.ScommHResult EraseVCIConfiguration();
            Errors.ScommHResult GetIfVCIConfigurationIsAvailable(out bool result);
            /// <summary>
            /// Produces four 64-bit WEP keys and one 128-bit WEP key from a passphrase. Their count
            /// matches SetEncryptionKey1 to 4 on ICWEPEncryption.
            /// </summary>
            Errors.ScommHResult GenerateWEPEncryptionKeys(String passphrase, out String wepKey64_1, out String wepKey64_2, out String wepKey64_3, out String wepKey64_4, out String wepKey128);
            Errors.ScommHResult GenerateWPAEncryptionKeys(String passphrase, String ssid, out String wpaKey);
            Errors.ScommHResult LocateVCIHardware();
            /// <summary>
            /// This is the only ICHardware method that returns void. It gives back error details
            /// solely through the out parameter.
            /// </summary>
            void GetErrorInfo(out Errors.ICErrorInfo errorInfo);

            /// <summary>
            /// The uint underlying type lets these values convert by cast to the raw UInt32 state
            /// used by the parallel GetVCIInputIO and SetVCIOutputIO overloads.
            /// </summary>
            public enum VCIIOState : uint
            {
                Active = 1,
                Inactive = 0
            }
        }

        /// <summary>
        /// A settable bag of communication parameters. Any change takes effect only once the object
        /// is passed to ICHardware.SetKWPCommParams.
        /// </summary>
        public interface ICKWPCommParams
        {
            UInt32 Mode { get; set; }
            Byte T_addr { get; set; }
            UInt32 ConfTout { get; set; }
            UInt32 FF_IndTout { get; set; }
            UInt32 IndTout { get; set; }
            UInt32 TP_period { get; set; }
            Byte STmin { get; set; }
            Byte BlockSize { get; set; }
            UInt32 Freq { get; set; }
        }

        /// <summary>
        /// A read-only view of one network VCI. Every change to it goes through ICHardware methods.
        /// </summary>
        public interface ICNetworkVCI
        {
            // Properties
            String ConfiguredName { get; }
            String EANNumber { get; }
            String SerialNumber { get; }
            String FirmwareVersion { get; }
            String DeviceIpAddress { get; }
            String ClientIpAddress { get; }
            AccessibilityType Accessibility { get; }
            UsageType Usage { get; }
            /// <summary>
            /// Exposes only the length of the connection password, never its text.
            /// </summary>
            UInt32 ConnectionPasswordLength { get; }
            bool RequestConnection { [return: MarshalAs(UnmanagedType.U1)] get; }
            bool IsStored { [return: MarshalAs(UnmanagedType.U1)] get; }
            bool IsIxranoVCI { [return: MarshalAs(UnmanagedType.U1)] get; }

            // Enums
            public enum AccessibilityType : uint
            {
                /// <summary>
                /// This uses the same numbering as AccessibilityEnum in VCIConfiguration: Unknown
                /// 0, Public 1, Protected 2, Private 3. The two types still need an explicit cast
                /// between them.
                /// </summary>
                Unknown = 0,
                Private = 3,
                Protected = 2,
                Public = 1
            }

            public enum UsageType : uint
            {
                /// <summary>
                /// Members are listed in descending order, but the values run Unknown 0, Free 1,
                /// Remote 2, USB 3, Config 4.
                /// </summary>
                Unknown = 0,
                Config = 4,
                USB = 3,
                Remote = 2,
                Free = 1
            }
        }

        /// <summary>
        /// Read-only details of an inserted USB key. Rights is a raw Int32, and RightsEnum is a
        /// USBKeyType.
        /// </summary>
        public interface ICUSBKeyInfo
        {
            String SerialNo { get; }
            String IxranoNo { get; }
            Int32 Rights { get; }
            USBKeyType RightsEnum { get; }
            Int32 KeyVersion { get; }
            Int32 KeyActive { get; }
            Int32 BatteryStatus { get; }
            String DateTime { get; }
            String VendorNo { get; }
        }

        /// <summary>
        /// Read-only details of one VCI channel, which ICHardware.GetVCIInfo returns.
        /// </summary>
        public interface ICVCIInfo
        {
            // Properties
            Int16 Channel { get; }
            String Name { get; }
            String SerialNo { get; }
            String FirmwareRevision { get; }
            String HardwareRevision { get; }
            String Id { get; }
            String ApiProductVersion { get; }
            String ApiDllVersion { get; }
            String DriverProductVersion { get; }
            String DriverDllVersion { get; }
            String ManufacturerName { get; }
            String DeviceDescription { get; }
            String SecondDriverProductVersion { get; }
            String SecondDriverDllVersion { get; }
            String SecondDriverDllType { get; }
            String DevicePhysicalPosition { get; }
            String ConfiguredName { get; }
            ConnectionType Connection { get; }
            UInt32 ChannelQuality { get; }
            UInt32 RoundTripTime { get; }

            public enum ConnectionType : uint
            {
                /// <summary>
                /// ConnectionType has no member with value 0, so default(ConnectionType) prints as
                /// 0 rather than as a name. A switch over it needs a default branch.
                /// </summary>
                Internal = 4,
                Local = 2,
                Virtual = 1,
                Remote = 3
            }
        }

        /// <summary>
        /// USBKeyType values are not consecutive: 0 to 5, then 15. Casting an Int32 such as 6 still
        /// yields a USBKeyType, so a switch on it needs a default branch.
        /// </summary>
        public enum USBKeyType
        {
            IxranoInternal = 15,
            BodyBuilder = 5,
            IndustrialMarine = 4,
            Programming = 3,
            Diagnose = 2,
            Customer = 1,
            NoRights = 0
        }
    }
   
    namespace Hardware.VCIConfiguration
    {
        /// <summary>
        /// This is the common base for the WEP and WPA settings. Code can test the object from
        /// ICVCIConfiguration.NetworkEncryption with "is" or "as" to reach the mode-specific
        /// members.
        /// </summary>
        public interface ICNetworkEncryption
        {
            EncryptionModeEnum EncryptionMode { get; }

            public enum EncryptionModeEnum
            {
                /// <summary>
                /// The values are implicit, from Unknown 0 to WEP128 5. As a result,
                /// default(EncryptionModeEnum) is Unknown.
                /// </summary>
                Unknown,
                Open,
                WPA,
                WPA2,
                WEP64,
                WEP128
            }
        }

        /// <summary>
        /// Each setting pairs a read-only property with a Set method that returns a ScommHResult. A
        /// rejected value is reported as a code rather than an exception, and every Set result
        /// needs checking before WriteVCIConfiguration.
        /// </summary>
        public interface ICVCIConfiguration
        {
            // Properties
            String FormatVersion { get; }
            String DeviceProductFamily { get; }
            AccessibilityEnum Accessibility { get; }
            Errors.ScommHResult SetAccessibility(AccessibilityEnum accessibility);
            String AccessibilityPassword { get; }
            Errors.ScommHResult SetAccessibilityPassword(String accessibilityPassword);
            /// <summary>
            /// The getter and the parameter of SetConfigurationProtection both marshal as a single
            /// byte.
            /// </summary>
            bool ConfigurationProtection { [return: MarshalAs(UnmanagedType.U1)] get; }
            Errors.ScommHResult SetConfigurationProtection([MarshalAs(UnmanagedType.U1)] bool configurationProtection);
            String ConfigurationPassword { get; }
            Errors.ScommHResult SetConfigurationPassword(String configurationPassword);
            String Ssid { get; }
            Errors.ScommHResult SetSsid(String ssid);
            OperationModeEnum OperationMode { get; }
            Errors.ScommHResult SetOperationMode(OperationModeEnum operationMode);
            bool SearchAllChannels { [return: MarshalAs(UnmanagedType.U1)] get; }
            Errors.ScommHResult SetSearchAllChannels([MarshalAs(UnmanagedType.U1)] bool searchAllChannels);
            Int32 Channel { get; }
            Errors.ScommHResult SetChannel(Int32 channel);
            String DeviceName { get; }
            Errors.ScommHResult SetDeviceName(String deviceName);
            AddressTypeEnum AddressType { get; }
            Errors.ScommHResult SetAddressType(AddressTypeEnum addressType);
            String DeviceIpAddress { get; }
            Errors.ScommHResult SetDeviceIpAddress(String deviceIpAddress);
            String DeviceGateway { get; }
            Errors.ScommHResult SetDeviceGateway(String deviceGateway);
            String DeviceNetmask { get; }
            Errors.ScommHResult SetDeviceNetmask(String deviceNetmask);
            ICNetworkEncryption NetworkEncryption { get; }
            /// <summary>
            /// Only the mode is passed here. Keys and ciphers are set afterwards on the WEP or WPA
            /// object that NetworkEncryption exposes.
            /// </summary>
            Errors.ScommHResult SetNetworkEncryption(ICNetworkEncryption.EncryptionModeEnum encryptionMode);
            RegulatoryDomainEnum RegulatoryDomain { get; }
            Errors.ScommHResult SetRegulatoryDomain(RegulatoryDomainEnum regulatoryDomain);

            // Enums
            public enum AccessibilityEnum
            {
                /// <summary>
                /// These are implicit values: Unknown 0, Public 1, Protected 2, Private 3.
                /// </summary>
                Unknown,
                Public,
                Protected,
                Private

            }
            public enum AddressTypeEnum
            {
                /// <summary>
                /// Unknown is 0, DHCP is 1 and Static is 2. DeviceIpAddress, DeviceGateway and
                /// DeviceNetmask sit beside AddressType in the same interface.
                /// </summary>
                Unknown,
                DHCP,
                Static
            }
            public enum OperationModeEnum
            {
                /// <summary>
                /// Unknown is 0, AdHoc is 1 and Infrastructure is 2.
                /// </summary>
                Unknown,
                AdHoc,
                Infrastructure
            }
            public enum RegulatoryDomainEnum
            {
                /// <summary>
                /// The implicit values run from Unknown 0 to China 5.
                /// </summary>
                Unknown,
                World,
                Europe,
                NorthAmerica,
                Japan,
                China
            }
        }

        /// <summary>
        /// Holds the WEP settings. Each of the four key slots has its own Set and Reset methods.
        /// </summary>
        public interface ICWEPEncryption : ICNetworkEncryption
        {
            // Properties
            AuthenticationType Authentication { get; }
            Errors.ScommHResult SetAuthentication(AuthenticationType authentication);
            /// <summary>
            /// This selects one key slot by an int. The valid range is not stated in the signature.
            /// </summary>
            int ActiveKey { get; }
            Errors.ScommHResult SetActiveKey(int activeKey);
            Errors.ScommHResult SetEncryptionKey1(String encryptionKey);
            Errors.ScommHResult ResetEncryptionKey1();
            Errors.ScommHResult SetEncryptionKey2(String encryptionKey);
            Errors.ScommHResult ResetEncryptionKey2();
            Errors.ScommHResult SetEncryptionKey3(String encryptionKey);
            Errors.ScommHResult ResetEncryptionKey3();
            Errors.ScommHResult SetEncryptionKey4(String encryptionKey);
            Errors.ScommHResult ResetEncryptionKey4();

            // Enums
            public enum AuthenticationType
            {
                /// <summary>
                /// Unknown is 0, Open is 1 and SharedKey is 2.
                /// </summary>
                Unknown,
                Open,
                SharedKey
            }
        }

        /// <summary>
        /// Holds the WPA settings: separate group and pairwise ciphers plus one key.
        /// GenerateWPAEncryptionKeys on ICHardware can derive that key from a passphrase and SSID.
        /// </summary>
        public interface ICWPAEncryption : ICNetworkEncryption
        {
            // Properties
            EncryptionType GroupEncryption { get; }
            Errors.ScommHResult SetGroupEncryption(EncryptionType groupEncryption);
            EncryptionType PairwiseEncryption { get; }
            Errors.ScommHResult SetPairwiseEncryption(EncryptionType pairwiseEncryption);
            Errors.ScommHResult SetEncryptionKey(String encryptionKey);
            Errors.ScommHResult ResetEncryptionKey();

            // Enums
            public enum EncryptionType
            {
                /// <summary>
                /// Unknown is 0, TKIP is 1 and AES is 2.
                /// </summary>
                Unknown,
                TKIP,
                AES
            }
        }
    }
    
    namespace Sops
    {
        /// <summary>
        /// An updated flag that is read with IsUpdated and reset with ClearUpdated. Checking and
        /// then clearing lets a caller notice each later change once.
        /// </summary>
        public interface ICBase
        {
            void ClearUpdated();
            /// <summary>
            /// The return value marshals as a single byte.
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            bool IsUpdated();
        }
    }
}
