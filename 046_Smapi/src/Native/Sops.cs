/*
 * Gives the SOPS classes CSops, EcuDevice with its EcuFp entries, FpcValue, FpcValueEx, UfcDevice
 * with its UcEntry entries, Xpc, Rtd, CVersion, CReconfig, CServerInfo and CFingerPrint a uniform
 * answer for members that have no native behaviour here. Members that return ScommHResult return
 * EN_NOTIMPL and give each out parameter its default, so reference-type outs are null and numeric
 * outs are zero. Property getters and setters and the void, bool and object-returning methods
 * throw Unsupported.Error instead. The FpcValueEx constructor is the only member with real work:
 * it hands its native pointer to the base class and also keeps it under its own type.
 */
using System;
using System.Collections.Generic;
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
namespace Smapi.Sops
{
    partial class CSops
    {
        /// <summary>
        /// Clone and Errors throw rather than returning null or an empty array, so even a read-only
        /// check of Errors raises Unsupported.Error.
        /// </summary>
        public virtual ICSops Clone() => throw Unsupported.Error;
        public virtual ICSopsError[] Errors => throw Unsupported.Error;
        /// <summary>
        /// Every Add, Get, Remove, Load and Save member of CSops below answers EN_NOTIMPL; callers
        /// that branch on SN_OK take their failure path, and nothing is stored.
        /// </summary>
        public virtual ScommHResult AddCableList(String cablelistName) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// ecu comes back null, so a caller that skips the result check and dereferences it gets a
        /// NullReferenceException.
        /// </summary>
        public virtual ScommHResult AddEcu(Byte address, String ecuName, String ecuFamily, uint configChecksum, String cplNo, bool updated, out IEcu ecu) { ecu = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult AddFpc(UInt16 name, String value, bool updated) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult AddRpc(UInt16 name, String value, bool updated) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult AddRtd(String name, String value, bool updated) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult AddUfc(UInt16 name, out IUnitFunctionConfig ufc) { ufc = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// None of the eleven version fields is read or stored; the call has no effect beyond its
        /// EN_NOTIMPL result.
        /// </summary>
        public virtual ScommHResult AddVersion(UInt16 versionNo, UInt32 usbKey, Byte applicationId, UInt16 applicationVersion, String operId, String date, UInt16 type, UInt16 id, String oldValue, String newValue, String affectedEcus) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult AddXpc(String name, String value, bool updated) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// Create and CreateSopsHead do not inspect data, so a null or empty array gives the same
        /// EN_NOTIMPL as real content.
        /// </summary>
        public virtual ScommHResult Create(Byte[] data) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult CreateSopsHead(Byte[] data) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// data is null, not an empty array, alongside EN_NOTIMPL.
        /// </summary>
        public virtual ScommHResult GetByteArray(out Byte[] data) { data = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetCableList(String cablelistName, out string cablelist) { cablelist = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetCableLists(out String[] cablelists) { cablelists = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// The dictionary-returning getters give null rather than an empty dictionary, so iterating
        /// the out value without checking the result throws.
        /// </summary>
        public virtual ScommHResult GetDiagnoseNodes(out Dictionary<String, ICServerInfo> servers) { servers = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetEcu(Byte address, out IEcu ecu) { ecu = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetEcus(out Dictionary<Byte, IEcu> ecus) { ecus = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetEolNodes(out Dictionary<String, ICServerInfo> servers) { servers = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetFpc(UInt16 name, out IFixedParameter fpc) { fpc = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// The Ex variants of the fixed-parameter getters behave exactly like the plain ones.
        /// </summary>
        public virtual ScommHResult GetFpcEx(UInt16 name, out IFixedParameterEx fpc) { fpc = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetFpcs(out Dictionary<UInt16, IFixedParameter> fpcs) { fpcs = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetFpcsEx(out Dictionary<UInt16, IFixedParameterEx> fpcs) { fpcs = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetLatestVersion(out ICVersion version) { version = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetReadFingerPrint(out ICFingerPrint fingerPrint) { fingerPrint = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetReconfigurations(out Dictionary<String, ICReconfig> reconfigs, out Dictionary<String, String> info, String @params) { reconfigs = default; info = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetRtd(String name, out IRuntimeDatum rtd) { rtd = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetRtds(out Dictionary<String, IRuntimeDatum> rtds) { rtds = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetUfc(UInt16 name, out IUnitFunctionConfig ufc) { ufc = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetUfcs(out Dictionary<UInt16, IUnitFunctionConfig> ufcs) { ufcs = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetVersion(UInt16 versionNo, out ICVersion version) { version = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetVersions(out Dictionary<UInt16, ICVersion> versions) { versions = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetWriteFingerPrint(out ICFingerPrint fingerPrint) { fingerPrint = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetXpc(String name, out IExtendedParameter xpc) { xpc = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetXpcs(out Dictionary<string, IExtendedParameter> xpcs) { xpcs = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// Both LoadFromCryptoFile overloads, one taking raw bytes and one a file name, return
        /// EN_NOTIMPL without reading the bytes or opening the file; LoadFromXML does the same.
        /// </summary>
        public virtual ScommHResult LoadFromCryptoFile(Byte[] rawEncryptedFile) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult LoadFromCryptoFile(string filename) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult LoadFromXML(string filename) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// reconfig is not applied, and info is null.
        /// </summary>
        public virtual ScommHResult PerformReconfiguration(ICReconfig reconfig, out Dictionary<String, String> info) { info = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// The RemoveAll members report EN_NOTIMPL even when there is nothing to remove, so they
        /// cannot be used to confirm an empty state.
        /// </summary>
        public virtual ScommHResult RemoveAllCableLists() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult RemoveAllEcus() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult RemoveAllFpcs() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult RemoveAllRpcs() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult RemoveAllRtds() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult RemoveAllUfcs() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult RemoveAllVersions() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult RemoveAllXpcs() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult RemoveCableList(String cablelistName) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// The single removals by address, name or version number do not look up their key, so an
        /// unknown key gives the same result as a known one.
        /// </summary>
        public virtual ScommHResult RemoveEcu(Byte address) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult RemoveFpc(UInt16 name) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult RemoveRpc(UInt16 name) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult RemoveRtd(String name) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult RemoveUfc(UInt16 name) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult RemoveVersion(UInt16 versionNo) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult RemoveXpc(String name) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// sops is taken by ref yet never reassigned, so the caller's reference stays as it was.
        /// </summary>
        public virtual ScommHResult ReplaceEcuBlock(byte address, ref ICSops sops) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// rawEncryptedFile is null, and the file-name overload below writes no file.
        /// </summary>
        public virtual ScommHResult SaveToCryptoFile(out Byte[] rawEncryptedFile) { rawEncryptedFile = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult SaveToCryptoFile(string filename) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SaveToXML(String filename) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// Checksum and Size throw instead of returning zero, so code that compares or sums them
        /// must expect Unsupported.Error.
        /// </summary>
        public virtual ushort Checksum => throw Unsupported.Error;
        public virtual ushort Size => throw Unsupported.Error;
        public virtual void ClearErrors() => throw Unsupported.Error;
    }
    partial class EcuDevice
    {
        /// <summary>
        /// Address throws, like every property of EcuDevice, even though AddEcu takes an address;
        /// AddEcu stores nothing.
        /// </summary>
        public virtual Byte Address => throw Unsupported.Error;
        /// <summary>
        /// AddFp, GetFp, GetFps and RemoveFp answer EN_NOTIMPL, and the parameter out values are
        /// null.
        /// </summary>
        public virtual ScommHResult AddFp(String name, String value) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult GetFp(String name, out IEcu.IEcuParameter fp) { fp = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetFps(out Dictionary<String, IEcu.IEcuParameter> fps) { fps = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult RemoveFp(String name) => ScommHResult.EN_NOTIMPL;
        public virtual String CplNo => throw Unsupported.Error;
        public virtual String EcuFamily => throw Unsupported.Error;
        public virtual String EcuName => throw Unsupported.Error;
        public virtual bool IsUpdated() => throw Unsupported.Error;
        /// <summary>
        /// Both accessors throw, so even assigning a checksum raises Unsupported.Error.
        /// </summary>
        public virtual uint ConfigChecksum { get => throw Unsupported.Error; set => throw Unsupported.Error; }
        public virtual void ClearUpdated() => throw Unsupported.Error;
    }
    partial class EcuDevice
    {
        partial class EcuFp
        {
            /// <summary>
            /// range is null rather than an empty array.
            /// </summary>
            public virtual ScommHResult GetRange(out string[] range) { range = default; return ScommHResult.EN_NOTIMPL; }
            /// <summary>
            /// The value string is neither parsed nor checked against a range.
            /// </summary>
            public virtual ScommHResult SetValue(String value) => ScommHResult.EN_NOTIMPL;
            public virtual String DefaultValue => throw Unsupported.Error;
            public virtual String Description => throw Unsupported.Error;
            public virtual String FingerPrint => throw Unsupported.Error;
            public virtual String Name => throw Unsupported.Error;
            public virtual String Resolution => throw Unsupported.Error;
            public virtual String Unit => throw Unsupported.Error;
            public virtual String Value => throw Unsupported.Error;
            public virtual UInt16 Status => throw Unsupported.Error;
            public virtual UInt16 Type => throw Unsupported.Error;
            /// <summary>
            /// IsUpdated throws instead of returning false, and ClearUpdated throws too, so no
            /// updated flag can be read or reset.
            /// </summary>
            public virtual bool IsUpdated() => throw Unsupported.Error;
            public virtual void ClearUpdated() => throw Unsupported.Error;
        }
    }
    partial class FpcValue
    {
        /// <summary>
        /// SetValue returns EN_NOTIMPL while the reading members throw, so setting a value and then
        /// reading it back fails at the read with an exception.
        /// </summary>
        public virtual ScommHResult SetValue(string value) => ScommHResult.EN_NOTIMPL;
        public virtual String Value => throw Unsupported.Error;
        public virtual UInt16 Name => throw Unsupported.Error;
        public virtual bool IsUpdated() => throw Unsupported.Error;
        public virtual void ClearUpdated() => throw Unsupported.Error;
    }
    partial class FpcValueEx
    {
        /// <summary>
        /// The same native pointer goes to the base constructor cast to INativeFpc* and is kept as
        /// INativeFpcEx* in _nativeFpcEx; the cast changes only the pointer's static type, and a
        /// null pointer is passed on unchecked.
        /// </summary>
        public unsafe FpcValueEx(sops.INativeFpcEx* fpc) : base((sops.INativeFpc*)fpc) { _nativeFpcEx = fpc; }
        /// <summary>
        /// HasFpcValue and HasRpcValue throw rather than answering false.
        /// </summary>
        public virtual bool HasFpcValue => throw Unsupported.Error;
        public virtual bool HasRpcValue => throw Unsupported.Error;
    }
    partial class UfcDevice
    {
        /// <summary>
        /// uc is null alongside EN_NOTIMPL, and Name below throws.
        /// </summary>
        public virtual ScommHResult AddUc(UInt16 name, out IUnitFunctionConfig.IUnitConfig uc) { uc = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetUc(UInt16 name, out IUnitFunctionConfig.IUnitConfig uc) { uc = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetUcs(out Dictionary<UInt16, IUnitFunctionConfig.IUnitConfig> ucs) { ucs = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult RemoveUc(UInt16 name) => ScommHResult.EN_NOTIMPL;
        public virtual UInt16 Name => throw Unsupported.Error;
    }
    partial class UfcDevice
    {
        partial class UcEntry
        {
            /// <summary>
            /// scn values are neither checked nor stored, so adding and then removing the same
            /// number both give EN_NOTIMPL, and GetScns yields null.
            /// </summary>
            public virtual ScommHResult AddScn(UInt16 scn) => ScommHResult.EN_NOTIMPL;
            public virtual ScommHResult GetScns(out UInt16[] scns) { scns = default; return ScommHResult.EN_NOTIMPL; }
            public virtual ScommHResult RemoveScn(UInt16 scn) => ScommHResult.EN_NOTIMPL;
            public virtual UInt16 Name => throw Unsupported.Error;
        }
    }
    partial class Xpc
    {
        /// <summary>
        /// Xpc and Rtd have the same shape: SetValue returns EN_NOTIMPL and the other members throw
        /// Unsupported.Error.
        /// </summary>
        public virtual ScommHResult SetValue(string value) => ScommHResult.EN_NOTIMPL;
        public virtual String Name => throw Unsupported.Error;
        public virtual String Value => throw Unsupported.Error;
        public virtual bool IsUpdated() => throw Unsupported.Error;
        public virtual void ClearUpdated() => throw Unsupported.Error;
    }
    partial class Rtd
    {
        public virtual ScommHResult SetValue(string value) => ScommHResult.EN_NOTIMPL;
        public virtual String Name => throw Unsupported.Error;
        public virtual String Value => throw Unsupported.Error;
        public virtual bool IsUpdated() => throw Unsupported.Error;
        public virtual void ClearUpdated() => throw Unsupported.Error;
    }
    partial class CVersion
    {
        /// <summary>
        /// Every CVersion property is read-only and throws, so none of the values passed to
        /// AddVersion can be read back.
        /// </summary>
        public virtual Byte ApplicationId => throw Unsupported.Error;
        public virtual String AffectedEcus => throw Unsupported.Error;
        public virtual String Date => throw Unsupported.Error;
        public virtual String NewValue => throw Unsupported.Error;
        public virtual String OldValue => throw Unsupported.Error;
        public virtual String OperId => throw Unsupported.Error;
        public virtual UInt16 ApplicationVersion => throw Unsupported.Error;
        public virtual UInt16 Id => throw Unsupported.Error;
        public virtual UInt16 Type => throw Unsupported.Error;
        public virtual UInt16 VersionNo => throw Unsupported.Error;
        public virtual UInt32 UsbKey => throw Unsupported.Error;
    }
    partial class CReconfig
    {
        public virtual String Description => throw Unsupported.Error;
        public virtual String Id => throw Unsupported.Error;
        public virtual String Resolution => throw Unsupported.Error;
        public virtual String Unit => throw Unsupported.Error;
        /// <summary>
        /// Value throws on both get and set, and Range throws instead of giving an empty array.
        /// </summary>
        public virtual String Value { get => throw Unsupported.Error; set => throw Unsupported.Error; }
        public virtual String[] Range => throw Unsupported.Error;
        public virtual UInt16 Status => throw Unsupported.Error;
        public virtual UInt16 Type => throw Unsupported.Error;
    }
    partial class CServerInfo
    {
        /// <summary>
        /// Each server info property throws.
        /// </summary>
        public virtual Byte CANAddress => throw Unsupported.Error;
        public virtual String EcuName => throw Unsupported.Error;
        public virtual String FamilyName => throw Unsupported.Error;
        public virtual String SparePartNumber => throw Unsupported.Error;
    }
    partial class CFingerPrint
    {
        /// <summary>
        /// Every CFingerPrint property throws on both get and set, so any assignment to one of them
        /// fails at that assignment.
        /// </summary>
        public virtual Byte ApplicationId { get => throw Unsupported.Error; set => throw Unsupported.Error; }
        public virtual String Date { get => throw Unsupported.Error; set => throw Unsupported.Error; }
        public virtual String OperId { get => throw Unsupported.Error; set => throw Unsupported.Error; }
        public virtual UInt16 ApplicationVersion { get => throw Unsupported.Error; set => throw Unsupported.Error; }
        public virtual UInt16 RunningNo { get => throw Unsupported.Error; set => throw Unsupported.Error; }
        public virtual UInt32 UsbKey { get => throw Unsupported.Error; set => throw Unsupported.Error; }
    }
}
