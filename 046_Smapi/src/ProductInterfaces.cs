/*
 * Core public contract of the library. ICProduct is the session object: it connects to CAN and
 * hands out ICDefaultEcu objects chosen by EcuSystem, CAN address or system name. It also carries
 * logging, recording, demo playback and batch execution. ICDefaultEcu sends raw requests to one
 * ECU and reads or erases its DTCs. Most calls return a ScommHResult, which HResultErrorThrower
 * treats as no error when it is 0, and further detail comes from GetErrorInfo. Every interface
 * here derives from ICBaseInterface and therefore from IDisposable.
 */
namespace Smapi
{
    using Smapi.Batch;
    using Smapi.Collections;
    using Smapi.Config;
    using Smapi.Ecus;
    using Smapi.Errors;
    using Smapi.FuncServices;
    using Smapi.Hardware;
    using Smapi.Sops;
    using Smapi.Types;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Physical is 0, so a default AddressType value means physical addressing.
    /// </summary>
    public enum AddressType
    {
        Unknown = -1,
        Functional = 1,
        Physical = 0
    }

    /// <summary>
    /// Root of the public interfaces. Through IDisposable, every object handed out can be disposed,
    /// and ClassType returns a string.
    /// </summary>
    public interface ICBaseInterface : IDisposable
    {
        string ClassType();
    }

    /// <summary>
    /// GeneralRequest returns one byte buffer, while GeneralRequestEx returns an array of byte
    /// arrays. ReadStoredDTC and EraseDTC act on one uint fault code, and ReadStoredDTCs and
    /// EraseAllDTCs act on the whole list.
    /// </summary>
    public interface ICDefaultEcu : ICBaseInterface
    {
        void GetErrorInfo(out ICErrorInfo errorInfo);
        ScommHResult GeneralRequest(byte[] request, out byte[] response);
        ScommHResult GeneralRequestEx(byte[] request, out byte[][] response);
        ScommHResult ReadIdentification(out ICEcuId ecuId);
        ScommHResult ReadIdentificationByUnitId(out ICEcuId ecuId, byte unitId);
        ScommHResult GetIdentification(out ICEcuId ecuId);
        ScommHResult ReadStoredDTCs(out DtcArrayList dtcList);
        ScommHResult ReadStoredDTC(uint faultCode, out ICDtc dtc);
        ScommHResult EraseAllDTCs();
        ScommHResult EraseDTC(uint faultCode);
        ScommHResult EnableNormalMessageTransmission();
        ScommHResult DisableNormalMessageTransmission();
        byte[] LastNegativeResponse { get; }
        ProtocolType Protocol { get; }
        byte[] ConnectResponse { get; }
        /// <summary>
        /// Marked Obsolete, so any use raises a compiler warning.
        /// </summary>
        [Obsolete] CEcuInfo EcuInfo { get;  }
        /// <summary>
        /// ICProduct has same-named demo service calls that also take a CAN address byte.
        /// </summary>
        ScommHResult LoadDemoService(string request, string responses);
        ScommHResult GetDemoService(string request, out string storedRequest, out string storedResponses);
        byte CANAddress { get; set; }
    }

    /// <summary>
    /// Lookups come in triples keyed by a system name string, an EcuSystem value or a CAN address
    /// byte; UngetAllECUs also has a form with no argument.
    /// </summary>
    public interface ICProduct : ICBaseInterface
    {
        ScommHResult ConnectToCAN();
        ScommHResult DisconnectFromCAN();
        ScommHResult ConnectAllECUs();
        ScommHResult UngetAllECUs(string systemName);
        ScommHResult UngetAllECUs(EcuSystem ecuSystem);
        ScommHResult UngetAllECUs(byte canAddress);
        ScommHResult UngetAllECUs();
        ScommHResult GetAllECUs(out DefaultEcuList ecuList);
        ScommHResult ReadAllECUs(out DefaultEcuList ecuList);
        ScommHResult ReadAllECUsInParallell(out DefaultEcuList ecuList);
        ScommHResult ReadAllECUsPhysical(out DefaultEcuList ecuList);
        DefaultEcuList AllDefaultECUs { get; }
        CommonEcuList AllCommonECUs { get; }
        ScommHResult GetOneECU(EcuSystem ecuSystem, out ICDefaultEcu defaultEcu);
        ScommHResult GetOneECU(byte canAddress, out ICDefaultEcu defaultEcu);
        ScommHResult GetOneECU(string systemName, out ICDefaultEcu defaultEcu);
        /// <summary>
        /// ReadOneECU can take a database path, an ECU file plus a key file, or neither.
        /// </summary>
        ScommHResult ReadOneECU(string systemName, string dbPath, out ICDefaultEcu defaultEcu);
        ScommHResult ReadOneECU(EcuSystem ecuSystem, string dbPath, out ICDefaultEcu defaultEcu);
        ScommHResult ReadOneECU(byte canAddress, string dbPath, out ICDefaultEcu defaultEcu);
        ScommHResult ReadOneECU(string systemName, string ecuFile, string keyFile, out ICDefaultEcu defaultEcu);
        ScommHResult ReadOneECU(EcuSystem ecuSystem, string ecuFile, string keyFile, out ICDefaultEcu defaultEcu);
        ScommHResult ReadOneECU(byte canAddress, string ecuFile, string keyFile, out ICDefaultEcu defaultEcu);
        ScommHResult ReadOneECU(EcuSystem ecuSystem, out ICDefaultEcu defaultEcu);
        ScommHResult ReadOneECU(byte canAddress, out ICDefaultEcu defaultEcu);
        ScommHResult ReadOneECU(string systemName, out ICDefaultEcu defaultEcu);
        ScommHResult ReconnectOneECU(ICDefaultEcu defaultEcuToReconnect, out ICDefaultEcu defaultEcu);
        /// <summary>
        /// Each layer flag is marshalled as a one-byte boolean.
        /// </summary>
        ScommHResult ActivateLogFile([MarshalAs(UnmanagedType.U1)] bool applicationLayer, [MarshalAs(UnmanagedType.U1)] bool transportLayer, [MarshalAs(UnmanagedType.U1)] bool dataLinkLayer, string path);
        ScommHResult ActivateLogFile([MarshalAs(UnmanagedType.U1)] bool applicationLayer, [MarshalAs(UnmanagedType.U1)] bool transportLayer, [MarshalAs(UnmanagedType.U1)] bool dataLinkLayer);
        void GetErrorInfo(out ICErrorInfo errorInfo);
        ScommHResult GetHardwareInterface(out ICHardware hardware);
        ScommHResult GetFunctionalServicesInterface(out ICFuncServices funcservices);
        ScommHResult EnableNormalMessageTransmission();
        ScommHResult DisableNormalMessageTransmission();
        ScommHResult CreateFingerPrintData(out uint usbKeyNumber, out byte application, out ushort applicationVersion, out string reserved, out string programmingDate);
        /// <summary>
        /// The preset overload is limited to named combinations, while the uint overload accepts
        /// any OR of LogSettings bits. For example, LogApplicationLayer (4) | Append (0x10) gives
        /// 0x14, which matches no preset.
        /// </summary>
        ScommHResult ActLogFile(LogSettingsPresets settings, string name, string path);
        ScommHResult ActLogFile(uint settings, string name, string path);
        ScommHResult CloseLogFiles(LogSettingsPresets settings);
        ScommHResult CloseLogFiles(uint settings);
        void EnableMessagePump([MarshalAs(UnmanagedType.U1)] bool enable);
        ScommHResult StartRecording(SimulationRecordingMode mode);
        ScommHResult StartRecording(uint mode);
        /// <summary>
        /// Recordings are either returned as a string or written to a path and filename in the
        /// given SimulationFileType.
        /// </summary>
        ScommHResult StopRecording(out string data, string comment);
        ScommHResult StopRecording(SimulationFileType fileType, string path, string filename, string comment);
        ScommHResult StopRecording(SimulationFileType fileType, string path, string filename);
        ScommHResult SaveRecording(out string data, string comment);
        ScommHResult SaveRecording(SimulationFileType fileType, string path, string filename, string comment);
        ScommHResult SetDemoMode([MarshalAs(UnmanagedType.U1)] bool demoMode);
        ScommHResult SetDemoFile(SimulationFileType fileType, string path, string filename, string ecuPath, string ecuFilename);
        ScommHResult SetDemoFileAsData(SimulationFileType fileType, byte[] demoFileData);
        /// <summary>
        /// These four return values are marshalled as one-byte booleans.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SuspendLogFile();
        [return: MarshalAs(UnmanagedType.U1)]
        bool ResumeLogFile();
        [return: MarshalAs(UnmanagedType.U1)]
        bool SuspendDemoLogg();
        [return: MarshalAs(UnmanagedType.U1)]
        bool ResumeDemoLogg();
        /// <summary>
        /// These three overloads take a className; the three Obsolete ones below lack it and warn
        /// at compile time.
        /// </summary>
        ScommHResult CreateOneECU(string systemName, CEcuProp ecuProp, string className, string ecuFile, string keyFile, out ICDefaultEcu defaultEcu);
        ScommHResult CreateOneECU(EcuSystem ecuSystem, CEcuProp ecuProp, string className, string ecuFile, string keyFile, out ICDefaultEcu defaultEcu);
        ScommHResult CreateOneECU(byte canAddress, CEcuProp ecuProp, string className, string ecuFile, string keyFile, out ICDefaultEcu defaultEcu);
        [Obsolete] ScommHResult CreateOneECU(string systemName, CEcuProp ecuProp, string ecuFile, string keyFile, out ICDefaultEcu defaultEcu);
        [Obsolete] ScommHResult CreateOneECU(EcuSystem ecuSystem, CEcuProp ecuProp, string ecuFile, string keyFile, out ICDefaultEcu defaultEcu);
        [Obsolete] ScommHResult CreateOneECU(byte canAddress, CEcuProp ecuProp, string ecuFile, string keyFile, out ICDefaultEcu defaultEcu);
        ScommHResult UngetECU(ICDefaultEcu defaultEcu);
        ScommHResult SetApplicationInfo(byte applicationId, ushort applicationVersion);
        ScommHResult SetDemoResponseDelay(uint delay);
        /// <summary>
        /// sops is passed by ref, so the call can replace the caller's ICSops reference.
        /// </summary>
        ScommHResult TestRunPSM(string filename, Dictionary<byte, string> ecuId, ref ICSops sops, out ICUserDataBlock infoBlock, string mode, string @params, string dbPath);
        ScommHResult TestSyntaxPSM(string filename, string dbPath, out string[] syntaxErrors);
        ScommHResult GetDemoFileDate(out string date);
        ScommHResult GetDemoFileComment(out string comment);
        ScommHResult GetDemoFileKeyNumber(out string keyNumber);
        /// <summary>
        /// Sends one request to a protocol and address and returns an ICResponses collection rather
        /// than a single buffer.
        /// </summary>
        ScommHResult FuncGeneralRequest(ProtocolType protocol, byte address, byte[] request, out Smapi.Batch.ICResponses responses);
        /// <summary>
        /// AddBatchToCache takes an overwrite flag, and ExecuteBatchRequest runs a single ICRequest
        /// with a forceCan flag.
        /// </summary>
        ScommHResult GetBatch(out Smapi.Batch.ICBatch batch);
        ScommHResult AddBatchToCache(Smapi.Batch.ICBatch batch, [MarshalAs(UnmanagedType.U1)] bool overwrite);
        ScommHResult GetCacheData(out Smapi.Batch.ICBatch batch);
        void ClearCacheData();
        ScommHResult CreateDemoFileFromBatch();
        ScommHResult SetBatchMode([MarshalAs(UnmanagedType.U1)] bool batchMode);
        ScommHResult ExecuteBatch();
        ScommHResult ExecuteBatchRequest(Smapi.Batch.ICRequest request, [MarshalAs(UnmanagedType.U1)] bool forceCan);
        ScommHResult ClearAllResponses();
        ScommHResult SetDemoTestMode(uint status);
        ScommHResult LoadDemoService(byte canAddress, string request, string responses);
        ScommHResult GetDemoService(byte canAddress, string request, out string storedRequest, out string storedResponses);
        string SCOMMVersion { get; }
        string SCOMMDbVersion { get; }
        string PSMVersion { get; }
        string ReconfigVersion { get; }
        string DataBasePath { get; set; }
        bool ConnectedToCAN { get; }

        /// <summary>
        /// Each member is a single bit. Values 1, 2 and 4 pick the layers, and 8, 0x10, 0x20, 0x40
        /// and 0x80 add the named options. The enum is not marked [Flags], so combined values go
        /// through the uint overloads.
        /// </summary>
        public enum LogSettings : uint
        {
            Append = 0x10,
            LogAllInBatch = 0x80,
            LogScommLog = 0x40,
            DeleteWhenDone = 0x20,
            FlushImmediately = 8, // 0x00000008
            LogApplicationLayer = 4, // 0x00000004
            LogTransportLayer = 2, // 0x00000002
            LogDataLinkLayer = 1 // 0x00000001
        }

        /// <summary>
        /// Each preset is an OR of LogSettings bits. LogAll is 7, and the single-layer presets add
        /// 8 to one layer bit (9, 10, 12). LogAllAndAppend 0x17 is 7|0x10, LogAllAndDelete 0x27 is
        /// 7|0x20, and the 0x1F and 0x2F presets also add 8.
        /// </summary>
        public enum LogSettingsPresets : uint
        {
            /// <summary>
            /// Default and LogAllAndFlush share the value 15 (1|2|4|8), so they cannot be told
            /// apart at run time.
            /// </summary>
            Default = 15, // 0x0000000F
            LogTransportAndFlush = 10, // 0x0000000A
            LogDataLinkAndFlush = 9, // 0x00000009
            LogApplicationAndFlush = 12, // 0x0000000C
            LogAllAndFlushAppend = 0x1F,
            LogAllAndFlushDelete = 0x2F,
            LogAllAndFlush = 15, // 0x0000000F
            LogAllAndDelete = 0x27,
            LogAllAndAppend = 0x17,
            LogAll = 7 // 0x00000007
        }

        /// <summary>
        /// NoFile is 0, so it is also the default value.
        /// </summary>
        public enum SimulationFileType
        {
            Text = 1,
            Binary = 2,
            NoFile = 0
        }
        public enum SimulationRecordingMode
        {
            RecordLast = 1,
            RecordFirst = 0
        }
    }

    /// <summary>
    /// Internal factory. Three of its creators take an application id and version of the same types
    /// as SetApplicationInfo; CreateInstance takes none.
    /// </summary>
    internal interface ICProductFactory : IDisposable
    {
        ICProduct CreateInstanceEx(byte applicationId, ushort applicationVersionNumber);
        ICProduct CreateInstanceDemo(byte applicationId, ushort applicationVersionNumber);
        ICProduct CreateInstanceBatch(byte applicationId, ushort applicationVersionNumber);
        ICProduct CreateInstance();
    }

    /// <summary>
    /// Unknown is 0, so an unset ProtocolType reads as Unknown.
    /// </summary>
    public enum ProtocolType
    {
        KWP = 1,
        Unknown = 0,
        UDS = 2
    }

    internal delegate void ReleasedEcuDelegate();
}
