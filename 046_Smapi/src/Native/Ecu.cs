/*
 * Gives the ECU wrapper classes their default behaviour and lets CEcuFactory turn a native ECU
 * list into those wrappers. LoadEcuList refills _ecuList with one ManagedEcu per native
 * ScommNative.Ecu. GetEcu scans that list for a CAN address, and CreateEcu picks the wrapper class
 * through _ecuClassIdMap. In CDefaultEcu, only GeneralRequest and the CANAddress getter reach the
 * native ECU. Its other members, and all CCommonEcu members shown, either return EN_NOTIMPL or
 * throw Unsupported.Error. Every member is virtual, so wrapper classes can override them. GetEcu
 * only sees what is in _ecuList.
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
namespace Smapi
{
    partial class CDefaultEcu
    {
        /// <summary>
        /// Reading Protocol throws Unsupported.Error, while the methods below report EN_NOTIMPL as
        /// a return code, so callers of this class must handle both.
        /// </summary>
        public virtual ProtocolType Protocol => throw Unsupported.Error;
        public virtual ScommHResult DisableNormalMessageTransmission() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult EnableNormalMessageTransmission() => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// EraseAllDTCs and EraseDTC return EN_NOTIMPL without reaching the native ECU; faultCode
        /// is not read.
        /// </summary>
        public virtual ScommHResult EraseAllDTCs() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult EraseDTC(uint faultCode) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// Sends a raw request to the control unit. A negative answer is kept as
        /// LastNegativeResponse and reported as SN_FALSE with its response code.
        /// </summary>
        public virtual unsafe ScommHResult GeneralRequest(byte[] request, out byte[] response)
        {
            // The handler is built for this ECU before the call, so the native result hr can be
            // handed to it through op_Assign once the call returns.
            DefaultEcuErrorHandler thrower = new DefaultEcuErrorHandler(this);
            // Assigned before the try because C# definite assignment needs a value on the catch
            // path too, where the native call may have thrown before setting it.
            response = new byte[0];
            try
            {
                // Objects.Get turns the stored native interface pointer into the ScommNative.Ecu
                // object, and the answer comes back through response.
                int hr = SmapiKwp.GeneralRequest(Objects.Get<ScommNative.Ecu>(_nativeInterface), request, out response);
                // Only a negative answer is remembered; positive answers leave _lastNegativeResult
                // untouched, so it keeps the last negative response across later successful
                // requests.
                if (hr == SmapiKwp.NegativeResponse)
                {
                    // The field refers to the same array object as the out parameter, so a caller
                    // changing the returned bytes also changes the remembered ones.
                    _lastNegativeResult = response;
                }
                // Every hr goes to the handler, negative or not; whether this line returns
                // normally decides if SN_OK below is reached.
                thrower.op_Assign(hr);
            }
            catch (HResultException)
            {
                // HResultException is caught first and rethrown unchanged, so it leaves the method
                // instead of being turned into a return code by the general clause below.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception, from the native call or from the handler, becomes the
                // return value through HandleException, so the caller gets a code instead of the
                // exception.
                return HandleException(ex);
            }
            // Reached only when op_Assign returned without throwing.
            return ScommHResult.SN_OK;
        }
        /// <summary>
        /// GeneralRequestEx sets response to null and returns EN_NOTIMPL without sending the
        /// request.
        /// </summary>
        public virtual ScommHResult GeneralRequestEx(byte[] request, out byte[][] response) { response = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// Both out strings come back null, and neither request nor responses is read.
        /// </summary>
        public virtual ScommHResult GetDemoService(string request, out string storedRequest, out string storedResponses) { storedRequest = default; storedResponses = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetIdentification(out ICEcuId ecuId) { ecuId = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult LoadDemoService(string request, string responses) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ReadIdentification(out ICEcuId ecuId) { ecuId = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// unitId is not read; ecuId comes back as its default.
        /// </summary>
        public virtual ScommHResult ReadIdentificationByUnitId(out ICEcuId ecuId, byte unitId) { ecuId = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadStoredDTC(uint faultCode, out ICDtc dtc) { dtc = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadStoredDTCs(out DtcArrayList dtcList) { dtcList = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// The getter reads Unit.Address from the native ECU on each access, so it follows the
        /// native record. The setter throws Unsupported.Error, which makes the address read-only
        /// through this class.
        /// </summary>
        public virtual unsafe byte CANAddress { get => Objects.Get<ScommNative.Ecu>(_nativeInterface).Unit.Address; set => throw Unsupported.Error; }
        /// <summary>
        /// Reading ConnectResponse throws instead of giving an empty array.
        /// </summary>
        public virtual byte[] ConnectResponse => throw Unsupported.Error;
    }
    partial class CCommonEcu
    {
        /// <summary>
        /// Every CCommonEcu member in this block is a default. Methods return EN_NOTIMPL after
        /// setting any out parameter to its default, and the properties and array-returning methods
        /// throw Unsupported.Error.
        /// </summary>
        public virtual ScommHResult Abort(System.String functionName) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// The ref sops argument comes back as it went in; only infoBlock is reset.
        /// </summary>
        public virtual ScommHResult AdjustProperties(ref ICSops sops, out ICUserDataBlock infoBlock, System.String @params, System.String dbPath) { infoBlock = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult Calibrate(System.String functionName, System.String parameters) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// This overload differs from the two-argument Calibrate only by setting result to null;
        /// both return EN_NOTIMPL.
        /// </summary>
        public virtual ScommHResult Calibrate(System.String functionName, System.String parameters, out System.String result) { result = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult Clear(System.String functionName, System.String parameters) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult Clear(System.String functionName, System.String parameters, out System.String result) { result = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ClearAllDynamicIds() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ClearDynamicId(System.UInt32 id) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ControlIO(ICUserData IO) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ControlIOList(ICUserDataBlock IOList) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// All five out values are set to their defaults: zero for the three numbers and null for
        /// the two strings.
        /// </summary>
        public virtual ScommHResult CreateFingerPrintData(out uint usbKeyNumber, out byte application, out ushort applicationVersion, out string reserved, out string programmingDate) { usbKeyNumber = default; application = default; applicationVersion = default; reserved = default; programmingDate = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult DefineDynamicId(System.UInt32 id, ICUserDataBlock parameters) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult DownloadAndProgram(System.UInt32 address, System.Byte[] data) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult EraseFlash() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult EraseSOPSData() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult FlashLogin(System.Byte session, System.Byte accessMode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult FlashSecurityAccess(System.Byte[] keys) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// This overload sets seeds to null, and the overload taking keys above returns the same
        /// code.
        /// </summary>
        public virtual ScommHResult FlashSecurityAccess(out System.Byte[] seeds) { seeds = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GenericPSM(ref ICSops sops, out ICUserDataBlock infoBlock, System.String filename, System.String @params, System.String dbPath) { infoBlock = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetAccessKeyVersion(System.String accessMode, out System.Int32 version) { version = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetAllIO(out ICUserDataBlock IOList) { IOList = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetAllValues(out ICUserDataBlock valueList) { valueList = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetDutyCycleVariable(System.String uniqueId, out ICDutyCycleVariable variable) { variable = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// The dictionary out parameters come back null rather than empty, so callers must test for
        /// null before reading them.
        /// </summary>
        public virtual ScommHResult GetDynamicIdInfo(out System.Collections.Generic.Dictionary<System.String, System.String> dynamicIdInfo) { dynamicIdInfo = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetFlashFingerprint(out System.Collections.Generic.Dictionary<System.UInt16, System.String> fingerPrintMap) { fingerPrintMap = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetHardwareNumber(out System.String hardwareNumber) { hardwareNumber = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetIO(System.String IOName, out ICUserData IO) { IO = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetIOInfo(ICUserData IO, out System.Collections.Generic.Dictionary<System.String, System.String> IOInfo) { IOInfo = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetIOInfo(System.String name, out System.Collections.Generic.Dictionary<System.String, System.String> IOInfo) { IOInfo = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetIOList(System.String IOListName, out ICUserDataBlock IOList) { IOList = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetIOPinNumber(ICUserData IO, out System.String pinNumber) { pinNumber = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetIOType(ICUserData IO, out System.String IOType) { IOType = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetProperties(ref ICSops sops, out ICUserDataBlock infoBlock, System.String @params, System.String dbPath) { infoBlock = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// Enum out values come back as the zero value of their enum type.
        /// </summary>
        public virtual ScommHResult GetServerExecutingMode(out ICCommonEcu.ServerExecutingMode executingMode) { executingMode = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetServerState(out ICCommonEcu.ServerStateValue state) { state = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetValue(System.String valueName, out ICUserData value) { value = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetValueInfo(ICUserData value, out System.Collections.Generic.Dictionary<System.String, System.String> valueInfo) { valueInfo = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetValueInfo(System.String name, out System.Collections.Generic.Dictionary<System.String, System.String> valueInfo) { valueInfo = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetValueList(System.String valueListName, out ICUserDataBlock valueList) { valueList = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult Login(System.String session, System.String accessMode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult PerformRoutine(System.String functionName, ICUserDataBlock inData, out ICUserDataBlock result) { result = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadAllDECs(out DtcArrayList dtcList) { dtcList = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadAllDTCs(out DtcArrayList dtcList) { dtcList = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadDEC(System.UInt32 faultCode, out ICDtc dtc) { dtc = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadDECFreezeFrames(System.UInt32 faultCode, out ICUserDataBlock paramList) { paramList = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadDTC(System.UInt32 faultCode, out ICDtc dtc) { dtc = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadDynamicId(System.UInt32 id, out ICUserDataBlock parameters) { parameters = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadFingerPrint(System.String fingerPrintType, out ICUserDataBlock returnBlock) { returnBlock = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadFreezeFrames(System.UInt32 faultCode, out ICUserDataBlock paramList) { paramList = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// ReadIO and ReadIOList leave their ref arguments unchanged, so the caller's object keeps
        /// the values it had.
        /// </summary>
        public virtual ScommHResult ReadIO(ref ICUserData IO) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ReadIOList(ref ICUserDataBlock IOList) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ReadMode(System.String functionName, System.String parameters, out System.String result) { result = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// In ReadProgress the out result comes before parameters, unlike ReadResult and ReadMode,
        /// so callers passing arguments by position must keep this order.
        /// </summary>
        public virtual ScommHResult ReadProgress(System.String functionName, out System.String result, System.String parameters) { result = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadProperties(ref ICSops sops, out ICUserDataBlock infoBlock, System.String @params, System.String dbPath) { infoBlock = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadResult(System.String functionName, System.String parameters, out System.String result) { result = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadSOPSData(ref ICSops sops) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// The onlySopsHead overload returns the same code without reading the flag.
        /// </summary>
        public virtual ScommHResult ReadSOPSData(ref ICSops sops, bool onlySopsHead) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ReadStatistics() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ReadStoredDEC(System.UInt32 faultCode, out ICDtc dtc) { dtc = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadStoredDECs(out DtcArrayList dtcList) { dtcList = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// Both status-bit reads set statusBits to 0.
        /// </summary>
        public virtual ScommHResult ReadSupportedDECStatusBits(out System.UInt32 statusBits) { statusBits = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadSupportedDTCStatusBits(out System.UInt32 statusBits) { statusBits = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadValue(ref ICUserData value) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ReadValueList(ref ICUserDataBlock valueList) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ResetAllIO() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ResetECU(System.String resetType) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ResetIO(ICUserData IO) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SecurityAccess(System.String accessMode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetSession(System.String session) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SwitchAddress() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult Test(System.String functionName, System.String parameters, out System.String result) { result = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult UpdateIO(ICUserData IO) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult UpdateIOList(ICUserDataBlock IOList) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult UpdateValue(ICUserData value) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult UpdateValueList(ICUserDataBlock valueList) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult WriteDTCSettingMode(System.Byte status) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult WriteFingerPrint(System.String fingerPrintType) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult WriteMode(System.String functionName, System.String parameters) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult WriteMode(System.String functionName, System.String parameters, out System.String result) { result = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult WriteProperties(ref ICSops sops, out ICUserDataBlock infoBlock, System.String mode, System.String @params, System.String dbPath) { infoBlock = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult WriteSOPSData(ICSops sops) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult WriteValue(ICUserData value) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult WriteValueList(ICUserDataBlock valueList) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// From here on, reading a property or calling a method throws Unsupported.Error, so
        /// callers get an exception rather than an EN_NOTIMPL code.
        /// </summary>
        public virtual System.String DataBasePath => throw Unsupported.Error;
        public virtual System.String GetTrace() => throw Unsupported.Error;
        public virtual System.String LastErrorStringInFunction => throw Unsupported.Error;
        public virtual System.String LastResultInFunction => throw Unsupported.Error;
        public virtual System.String[] AllECUResetTypes => throw Unsupported.Error;
        public virtual System.String[] AllFingerPrints => throw Unsupported.Error;
        public virtual System.String[] AllIOListNames => throw Unsupported.Error;
        public virtual System.String[] AllIONames => throw Unsupported.Error;
        public virtual System.String[] AllReadDutyCycleVariableIds => throw Unsupported.Error;
        public virtual System.String[] AllSessions => throw Unsupported.Error;
        public virtual System.String[] AllValueListNames => throw Unsupported.Error;
        public virtual System.String[] AllValueNames => throw Unsupported.Error;
        /// <summary>
        /// session is not read; the call throws before any lookup.
        /// </summary>
        public virtual System.String[] GetAllAccessModes(System.String session) => throw Unsupported.Error;
        public virtual System.String[] GetAllNamesInIOList(System.String listName) => throw Unsupported.Error;
        public virtual System.String[] GetAllNamesInValueList(System.String listName) => throw Unsupported.Error;
        public virtual System.String[] GetIOFunctions(ICUserData IO) => throw Unsupported.Error;
        public virtual System.String[] GetIOFunctions(System.String IOName) => throw Unsupported.Error;
        public virtual System.String[] GetValueFunctions(ICUserData value) => throw Unsupported.Error;
        public virtual System.String[] GetValueFunctions(System.String valueName) => throw Unsupported.Error;
        /// <summary>
        /// LastErrorInFunction and ServerState throw rather than returning a number.
        /// </summary>
        public virtual int LastErrorInFunction => throw Unsupported.Error;
        public virtual int ServerState => throw Unsupported.Error;
        public virtual string EcuFileName => throw Unsupported.Error;
        public virtual string EcuName => throw Unsupported.Error;
        public virtual string FamilyName => throw Unsupported.Error;
        public virtual string KeyFileName => throw Unsupported.Error;
        public virtual string XmlVersion => throw Unsupported.Error;
        /// <summary>
        /// SetTraceFunc throws whatever active is, even though it returns nothing.
        /// </summary>
        public virtual void SetTraceFunc(bool active) => throw Unsupported.Error;
    }
}

namespace Smapi
{
    partial class CEcuFactory
    {
        /// <summary>
        /// Takes over the control units of a native list; the ECUs listed before are disposed.
        /// </summary>
        unsafe void LoadEcuList(std.cp* list)
        {
            // Clearing first keeps the old wrappers from staying beside the new ones. With an
            // empty native list, _ecuList ends up empty and GetEcu then finds nothing.
            ClearEcuList(true);
            // Objects.Get turns the std.cp pointer into the list of native ECUs. They are added in
            // that list's order, which is the order GetEcu searches.
            foreach (ScommNative.Ecu ecu in Objects.Get<List<ScommNative.Ecu>>(list))
            {
                // Each native ECU gets its own pointer from Objects.New, kept in a ManagedEcu
                // whose Pointer GetEcu and CreateEcu read later.
                _ecuList.Add(new ManagedEcu(Objects.New<ICS_DefaultECU>(ecu)));
            }
        }

        /// <summary>
        /// The ECU read at the CAN address; SN_MISSING when no ECU was read there.
        /// </summary>
        public unsafe ICDefaultEcu GetEcu(byte canAddress)
        {
            // A linear scan in load order where the first ECU at the address wins: if two ECUs
            // share address 0x10, the one loaded first is returned.
            foreach (ManagedEcu managedEcu in _ecuList)
            {
                // The address is read from the native ECU on each comparison, the same value
                // CDefaultEcu.CANAddress returns.
                if (Objects.Get<ScommNative.Ecu>(managedEcu.Pointer).Unit.Address == canAddress)
                {
                    // A new wrapper is built on every call, so two calls for one address return
                    // two distinct objects over the same native pointer.
                    return CreateEcu(managedEcu);
                }
            }
            // Without a match, message, group and action are set on the thrower before op_Assign
            // receives the SN_MISSING code.
            SimpleExceptionThrower thrower = new SimpleExceptionThrower();
            // X2 prints the address as two upper-case hex digits: 5 gives 0x05 and 171 gives 0xAB.
            thrower.Message = string.Format("No ECU read at address 0x{0:X2}, try ReadAllECUs.", canAddress);
            thrower.ErrorGroup = Smapi.Errors.ErrorGroup.Application;
            thrower.ErrorAction = Smapi.Errors.ErrorAction.Retry;
            thrower.op_Assign(ScommHResult.SN_MISSING);
            // Reached only when op_Assign returns, so callers must then expect null.
            return null;
        }

        /// <summary>
        /// The wrapper of an ECU, chosen by its native class name.
        /// </summary>
        unsafe ICDefaultEcu CreateEcu(ManagedEcu managedEcu)
        {
            // Below, the same native pointer is cast to the native type of the chosen wrapper; C#
            // pointer casts are not checked at run time.
            ICS_DefaultECU* p = managedEcu.Pointer;
            short classId;
            // The native class name is the key, and a name missing from _ecuClassIdMap falls back
            // to id 1.
            if (!_ecuClassIdMap.TryGetValue(SmapiKwp.ClassName(Objects.Get<ScommNative.Ecu>(p)), out classId))
            {
                // The switch has no case 1, so an unmapped class name ends in the default branch
                // and gets a CCommonEcu.
                classId = 1;
            }
            // Ids that are mapped but have no case, for example 5, also end in the default branch.
            switch (classId)
            {
                // Id 0 gives the plain CDefaultEcu wrapper over the uncast pointer.
                case 0: return new CDefaultEcu(p);
                case 2: return new CTEST((ICS_TEST*)p);
                case 3: return new CECU((ICS_ECU*)p);
                case 4: return new CA4((ICS_A4*)p);
                // Ids 17, 18, 26, 27, 50 and 51 all keep the pointer as ICS_CommonECU* and differ
                // only in the wrapper class built.
                case 17: return new CCOO6((ICS_CommonECU*)p);
                case 18: return new CCOO7((ICS_CommonECU*)p);
                case 26: return new CLAS((ICS_CommonECU*)p);
                case 27: return new CLAS2((ICS_CommonECU*)p);
                case 38: return new CTCO((ICS_TCO*)p);
                case 39: return new CTCOSC1((ICS_TCOSC1*)p);
                case 40: return new CTCOSC2((ICS_TCOSC2*)p);
                case 41: return new CTPM((ICS_TPM*)p);
                case 42: return new CWTA((ICS_WTA*)p);
                case 43: return new CZF((ICS_ZF*)p);
                case 46: return new CC200((ICS_C200*)p);
                case 50: return new CS6_BOOT((ICS_CommonECU*)p);
                case 51: return new COPC4_BOOT((ICS_CommonECU*)p);
                case 52: return new CZF3((ICS_ZF3*)p);
                case 54: return new CBMU5((ICS_BMU5*)p);
                case 57: return new CBCI1((ICS_BCI1*)p);
                // CCommonEcu is used for every id without its own case.
                default: return new CCommonEcu((ICS_CommonECU*)p);
            }
        }
    }
}
