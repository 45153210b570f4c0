/*
 * Connects the managed product API to native objects: CAppFactory.CreateProduct gets the native
 * factory singleton, wraps it in CProductFactory and asks it for a CProduct, and each product
 * member that does real work resolves the native product afresh through the Native property.
 * Connecting, disconnecting and reading all ECUs return a native integer, and each routes that
 * integer through Handle so the product's error handler decides between returning and throwing.
 * Licence-based creation checks its native result itself and throws HResultException directly. The
 * remaining ScommHResult members return EN_NOTIMPL with out parameters at their defaults, and the
 * others throw Unsupported.Error.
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
    partial class CProduct
    {
        /// <summary>
        /// Like the other ScommHResult members here that make no native call, this returns
        /// EN_NOTIMPL without reading its arguments, so callers must check the result rather than
        /// assume logging started.
        /// </summary>
        public virtual ScommHResult ActLogFile(uint settings, string name, string path) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ActivateLogFile(bool applicationLayer, bool transportLayer, bool dataLinkLayer) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ActivateLogFile(bool applicationLayer, bool transportLayer, bool dataLinkLayer, string path) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult AddBatchToCache(ICBatch batch, bool overwrite) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ClearAllResponses() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult CloseLogFiles(uint settings) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ConnectAllECUs() => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// Goes through Handle, so a failing native connect either throws HResultException or comes
        /// back as the value HandleException chooses; SN_OK is returned whenever the handler
        /// accepts the code.
        /// </summary>
        public virtual ScommHResult ConnectToCAN() => Handle(Native.ConnectToCan());
        public virtual ScommHResult CreateDemoFileFromBatch() => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// Each out parameter is assigned before the return because C# requires it; the caller
        /// receives zero for the numbers and null for both strings alongside EN_NOTIMPL.
        /// </summary>
        public virtual ScommHResult CreateFingerPrintData(out uint usbKeyNumber, out byte application, out ushort applicationVersion, out string reserved, out string programmingDate) { usbKeyNumber = default; application = default; applicationVersion = default; reserved = default; programmingDate = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// All four CreateOneECU overloads behave alike, whether they take a CAN address or a
        /// system name and whether or not they take a class name: defaultEcu comes back null with
        /// EN_NOTIMPL.
        /// </summary>
        public virtual ScommHResult CreateOneECU(byte canAddress, CEcuProp ecuProp, string ecuFile, string keyFile, out ICDefaultEcu defaultEcu) { defaultEcu = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult CreateOneECU(byte canAddress, CEcuProp ecuProp, string className, string ecuFile, string keyFile, out ICDefaultEcu defaultEcu) { defaultEcu = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult CreateOneECU(string systemName, CEcuProp ecuProp, string ecuFile, string keyFile, out ICDefaultEcu defaultEcu) { defaultEcu = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult CreateOneECU(string systemName, CEcuProp ecuProp, string className, string ecuFile, string keyFile, out ICDefaultEcu defaultEcu) { defaultEcu = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult DisableNormalMessageTransmission() => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// Mirrors ConnectToCAN, including the error path through Handle; it does not check
        /// ConnectedToCAN first, so the native disconnect is called even when already disconnected.
        /// </summary>
        public virtual ScommHResult DisconnectFromCAN() => Handle(Native.DisconnectFromCan());
        public virtual ScommHResult EnableNormalMessageTransmission() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ExecuteBatch() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ExecuteBatchRequest(ICRequest request, bool forceCan) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult FuncGeneralRequest(ProtocolType protocol, byte address, byte[] request, out ICResponses responses) { responses = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetBatch(out ICBatch batch) { batch = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetCacheData(out ICBatch batch) { batch = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetDemoFileComment(out string comment) { comment = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetDemoFileDate(out string date) { date = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetDemoFileKeyNumber(out string keyNumber) { keyNumber = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetDemoService(byte canAddress, string request, out string storedRequest, out string storedResponses) { storedRequest = default; storedResponses = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetFunctionalServicesInterface(out ICFuncServices funcservices) { funcservices = default; return ScommHResult.EN_NOTIMPL; }
        public virtual unsafe ScommHResult GetHardwareInterface(out ICHardware hardware)
        {
            // Wraps the native product's Hardware object in a new CHardware on every call, so two
            // calls give two wrappers; no native result is checked, which is why SN_OK is returned
            // unconditionally.
            hardware = new CHardware(Objects.New<ICS_Hardware>(Native.Hardware));
            return ScommHResult.SN_OK;
        }
        public virtual ScommHResult LoadDemoService(byte canAddress, string request, string responses) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// Reads every control unit that answers on CAN; the list replaces the ECUs read before.
        /// </summary>
        public virtual unsafe ScommHResult ReadAllECUs(out DefaultEcuList ecuList)
        {
            // Cleared first so the caller sees null whenever the read does not end in SN_OK,
            // including when HandleException returns a failure code instead of throwing.
            ecuList = null;
            List<ScommNative.Ecu> ecus;
            // The native read fills ecus and returns an integer; Handle turns that integer into
            // SN_OK, a thrown HResultException, or HandleException's result.
            ScommHResult hr = Handle(SmapiKwp.ReadAllEcus(Native, out ecus));
            if (hr == ScommHResult.SN_OK)
            {
                // Only on success is the native list wrapped as a std.cp object and turned into a
                // DefaultEcuList by _ecuFactory; on any other result ecus is left unused.
                ecuList = _ecuFactory.CreateEcuList(Objects.New<std.cp>(ecus));
            }
            return hr;
        }
        /// <summary>
        /// The parallel and physical variants, and every ReadOneECU overload below, return
        /// EN_NOTIMPL with a null list or ECU; ReadAllECUs is the only read that reaches the native
        /// side.
        /// </summary>
        public virtual ScommHResult ReadAllECUsInParallell(out DefaultEcuList ecuList) { ecuList = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadAllECUsPhysical(out DefaultEcuList ecuList) { ecuList = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadOneECU(EcuSystem ecuSystem, out ICDefaultEcu defaultEcu) { defaultEcu = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadOneECU(byte canAddress, out ICDefaultEcu defaultEcu) { defaultEcu = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadOneECU(byte canAddress, string dbPath, out ICDefaultEcu defaultEcu) { defaultEcu = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadOneECU(byte canAddress, string ecuFile, string keyFile, out ICDefaultEcu defaultEcu) { defaultEcu = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadOneECU(string systemName, out ICDefaultEcu defaultEcu) { defaultEcu = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadOneECU(string systemName, string dbPath, out ICDefaultEcu defaultEcu) { defaultEcu = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadOneECU(string systemName, string ecuFile, string keyFile, out ICDefaultEcu defaultEcu) { defaultEcu = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReconnectOneECU(ICDefaultEcu defaultEcuToReconnect, out ICDefaultEcu defaultEcu) { defaultEcu = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult SaveRecording(ICProduct.SimulationFileType fileType, string path, string filename, string comment) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SaveRecording(out string data, string comment) { data = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult SetApplicationInfo(byte applicationId, ushort applicationVersion) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetBatchMode(bool batchMode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetDemoFile(ICProduct.SimulationFileType fileType, string path, string filename, string ecuPath, string ecuFilename) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetDemoFileAsData(ICProduct.SimulationFileType fileType, byte[] demoFileData) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetDemoMode(bool demoMode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetDemoResponseDelay(uint delay) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetDemoTestMode(uint status) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult StartRecording(uint mode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult StopRecording(ICProduct.SimulationFileType fileType, string path, string filename, string comment) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult StopRecording(out string data, string comment) { data = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// sops is passed by ref but never reassigned, so the caller's reference is unchanged;
        /// infoBlock comes back null.
        /// </summary>
        public virtual ScommHResult TestRunPSM(string filename, Dictionary<byte, string> ecuId, ref ICSops sops, out ICUserDataBlock infoBlock, string mode, string @params, string dbPath) { infoBlock = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult TestSyntaxPSM(string filename, string dbPath, out string[] syntaxErrors) { syntaxErrors = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult UngetAllECUs() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult UngetAllECUs(byte canAddress) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult UngetAllECUs(string systemName) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult UngetECU(ICDefaultEcu defaultEcu) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// Reads the native flag directly without Handle, so this property never goes through the
        /// product's error handling.
        /// </summary>
        public virtual bool ConnectedToCAN => Native.ConnectedToCan;

        /// <summary>
        /// Resolves _nativeInterface to the native product through Objects.Get on every access;
        /// nothing is cached in this class.
        /// </summary>
        private unsafe ScommNative.Product Native => Objects.Get<ScommNative.Product>(_nativeInterface);

        /// <summary>
        /// A native result through the product's error handling: SN_OK passes, others throw or come
        /// back as configured.
        /// </summary>
        private ScommHResult Handle(int hr)
        {
            // A new handler is made per call and bound to this product.
            ProductErrorHandler eThrower = new ProductErrorHandler(this);
            try
            {
                // op_Assign is where hr is judged; whether it throws, and what it throws, decides
                // which of the three outcomes below applies.
                eThrower.op_Assign(hr);
            }
            catch (HResultException)
            {
                // HResultException is rethrown as it is, keeping its code, group and stack, so the
                // general catch that follows does not swallow it.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception is converted by HandleException, and its value, not hr, is
                // what the caller gets.
                return HandleException(ex);
            }
            // Reached only when op_Assign did not throw; the incoming hr is never returned itself.
            return ScommHResult.SN_OK;
        }
        /// <summary>
        /// The members from here to the end of the class throw Unsupported.Error instead of
        /// returning a code, so callers get an exception; DataBasePath throws on both get and set.
        /// </summary>
        public virtual bool ResumeDemoLogg() => throw Unsupported.Error;
        public virtual bool ResumeLogFile() => throw Unsupported.Error;
        public virtual bool SuspendDemoLogg() => throw Unsupported.Error;
        public virtual bool SuspendLogFile() => throw Unsupported.Error;
        public virtual string DataBasePath { get => throw Unsupported.Error; set => throw Unsupported.Error; }
        public virtual string PSMVersion => throw Unsupported.Error;
        public virtual string ReconfigVersion => throw Unsupported.Error;
        public virtual string SCOMMDbVersion => throw Unsupported.Error;
        public virtual string SCOMMVersion => throw Unsupported.Error;
        public virtual void ClearCacheData() => throw Unsupported.Error;
        public virtual void EnableMessagePump(bool enable) => throw Unsupported.Error;
    }
    partial class CProductFactory
    {
        public virtual unsafe ICProduct CreateInstance()
        {
            // Asks SmapiKwp to create the native product from the factory's native object and
            // wraps it in a new CProduct; no licence or application id is involved on this path.
            return new CProduct(Objects.New<ICS_Product>(SmapiKwp.CreateInstance(Objects.Get<ProductFactory>(_nativeInterface))));
        }
        /// <summary>
        /// The batch and demo variants throw Unsupported.Error rather than returning null.
        /// </summary>
        public virtual ICProduct CreateInstanceBatch(byte applicationId, ushort applicationVersionNumber) => throw Unsupported.Error;
        public virtual ICProduct CreateInstanceDemo(byte applicationId, ushort applicationVersionNumber) => throw Unsupported.Error;
        /// <summary>
        /// A session of an application needs its licence.
        /// </summary>
        public virtual unsafe ICProduct CreateInstanceEx(byte applicationId, ushort applicationVersionNumber)
        {
            ProductFactory factory = Objects.Get<ProductFactory>(_nativeInterface);
            // The licence text joins id and version with a dot, so applicationId 12 and version
            // 305 give "12.305"; the byte and the ushort are concatenated as decimal text, not
            // added.
            int hr = factory.CreateInstanceExByLicense(new License(applicationId + "." + applicationVersionNumber));
            if (hr != Result.Ok)
            {
                // Failure bypasses Handle because no CProduct exists yet: the factory's last error
                // text becomes the message and the native code is cast to ScommHResult, with group
                // SCOMM and no action.
                throw new HResultException(factory.LastError.What, (ScommHResult)hr, Smapi.Errors.ErrorGroup.SCOMM, Smapi.Errors.ErrorAction.NoAction);
            }
            // After a successful licensed create, the product is read from factory.Product rather
            // than from a return value.
            return new CProduct(Objects.New<ICS_Product>(factory.Product));
        }
    }
}

namespace Smapi
{
    /// <summary>
    /// Entry of the library: a SCOMM session without an application, over the VCI.
    /// </summary>
    public static class CAppFactory
    {
        public static unsafe ICProduct CreateProduct()
        {
            // The native singleton is wrapped only for this call; the using block disposes the
            // wrapper after CreateInstance has built the product from the native object SmapiKwp
            // returns.
            using (CProductFactory factory = new CProductFactory(Objects.New<ICS_ProductFactory>(ProductFactory.Instance)))
            {
                return factory.CreateInstance();
            }
        }
    }
}
