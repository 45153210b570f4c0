/*
 * Defines the managed wrappers for the native data types: DTCs, ECU identification, enums, user
 * data and user data blocks, and duty cycle variables, plus the factories for user data. Each
 * wrapper's constructor passes its native ICS_ pointer to the base class, and that is the only
 * place the pointer is used here. Members that return ScommHResult give EN_NOTIMPL with out
 * parameters at their defaults; all other members, including every CreateInstance overload of both
 * factories, throw Unsupported.Error.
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
namespace Smapi.Types
{
    partial class CDtc
    {
        /// <summary>
        /// The native pointer goes to the base constructor unchecked, so a null pointer is accepted
        /// at this point.
        /// </summary>
        public unsafe CDtc(ICS_DTC* nativeInterface) : base(nativeInterface) { }
        /// <summary>
        /// OccurCount and the other DTC properties throw rather than returning zero or an empty
        /// string.
        /// </summary>
        public virtual Int16 OccurCount => throw Unsupported.Error;
        public virtual ScommHResult GetRawData(out Byte[] rawData) { rawData = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// All six components come back as zero alongside EN_NOTIMPL, and month or day zero is not
        /// a valid date, so passing them to a DateTime constructor would throw.
        /// </summary>
        public virtual ScommHResult GetTimeStamp(out Int16 hour, out Int16 minute, out Int16 second, out Int16 year, out Int16 month, out Int16 day) { hour = default; minute = default; second = default; year = default; month = default; day = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// Clone throws instead of returning a copy.
        /// </summary>
        public virtual ICDtc Clone() => throw Unsupported.Error;
        public virtual ICDtc.ErrorCodeType Type => throw Unsupported.Error;
        public virtual String ClassDescrString => throw Unsupported.Error;
        public virtual String ClassString => throw Unsupported.Error;
        public virtual String Description => throw Unsupported.Error;
        public virtual String IdentityString => throw Unsupported.Error;
        public virtual String OccurCountString => throw Unsupported.Error;
        public virtual String SeverityDescrString => throw Unsupported.Error;
        public virtual String SeverityString => throw Unsupported.Error;
        public virtual String StatusString => throw Unsupported.Error;
        public virtual String TimeStamp => throw Unsupported.Error;
        public virtual String TypeString => throw Unsupported.Error;
        public virtual UInt32 Class => throw Unsupported.Error;
        public virtual UInt32 Identity => throw Unsupported.Error;
        public virtual UInt32 Severity => throw Unsupported.Error;
        public virtual UInt32 Status => throw Unsupported.Error;
        public virtual bool IsActive => throw Unsupported.Error;
        public virtual bool IsInActive => throw Unsupported.Error;
        public virtual bool IsPending => throw Unsupported.Error;
        public virtual bool IsPotential => throw Unsupported.Error;
    }
    partial class CEcuId
    {
        public unsafe CEcuId(ICS_ECU_ID* nativeInterface) : base(nativeInterface) { }
        /// <summary>
        /// ids is null, not an empty array, so it cannot show that no identifiers exist.
        /// </summary>
        public virtual ScommHResult GetExistingIds(out Byte[] ids) { ids = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// idNumber is not checked, so any value gives EN_NOTIMPL and a null id.
        /// </summary>
        public virtual ScommHResult GetId(Byte idNumber, out String id) { id = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetIdRawData(Byte idNumber, out Byte[] rawdata) { rawdata = default; return ScommHResult.EN_NOTIMPL; }
        public virtual String ECUManufacturingDate => throw Unsupported.Error;
        public virtual String ECUSerialNo => throw Unsupported.Error;
        public virtual String SystemNameOrEngineType => throw Unsupported.Error;
        public virtual String SystemSupp => throw Unsupported.Error;
        public virtual String SystemSuppECUhwNo => throw Unsupported.Error;
        public virtual String SystemSuppECUhwVerNo => throw Unsupported.Error;
        public virtual String SystemSuppECUswNo => throw Unsupported.Error;
        public virtual String SystemSuppECUswVerNo => throw Unsupported.Error;
        public virtual String VehicleIdNo => throw Unsupported.Error;
        public virtual String VehicleManECUhwNo => throw Unsupported.Error;
        public virtual String VehicleManECUswNo => throw Unsupported.Error;
        public virtual String VehicleManECUswVerNo => throw Unsupported.Error;
        public virtual String VehicleManSparePartNo => throw Unsupported.Error;
    }
    partial class CEnum
    {
        public unsafe CEnum(ICS_Enum* nativeInterface) : base(nativeInterface) { }
        /// <summary>
        /// EnumValue and EnumName throw while the setters below return EN_NOTIMPL, so a value can
        /// be neither written nor read.
        /// </summary>
        public virtual Int32 EnumValue => throw Unsupported.Error;
        /// <summary>
        /// Both arrays come back null, so no pairing of values with names is produced.
        /// </summary>
        public virtual ScommHResult GetEnumData(out Int32[] values, out String[] names) { values = default; names = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult SetEnumName(String name) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetEnumValue(Int32 value) => ScommHResult.EN_NOTIMPL;
        public virtual String EnumName => throw Unsupported.Error;
    }
    partial class CUserData
    {
        public unsafe CUserData(ICS_UserData* nativeInterface) : base(nativeInterface) { }
        /// <summary>
        /// The interface getters and Clone throw rather than returning null.
        /// </summary>
        public virtual ICEnum GetEnumInterface() => throw Unsupported.Error;
        public virtual ICIxranoState GetStateInterface() => throw Unsupported.Error;
        public virtual ICUserData Clone() => throw Unsupported.Error;
        public virtual ScommHResult GetRawData(out Byte[] rawData) { rawData = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult SetRawData(Byte[] rawData) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetValue(String value) => ScommHResult.EN_NOTIMPL;
        public virtual String DataType => throw Unsupported.Error;
        public virtual String Description => throw Unsupported.Error;
        /// <summary>
        /// numberOfDigits is not used; GetValue throws for any count, including zero or a negative
        /// one.
        /// </summary>
        public virtual String GetValue(Int32 numberOfDigits) => throw Unsupported.Error;
        public virtual String Name => throw Unsupported.Error;
        public virtual String Unit => throw Unsupported.Error;
        public virtual String Value => throw Unsupported.Error;
        public virtual ICUserData.UserDataStatus Status => throw Unsupported.Error;
        public virtual ICUserData.UserDataType DataTypeAsEnum => throw Unsupported.Error;
        /// <summary>
        /// SetDataInfo throws, unlike SetValue and SetRawData, which return EN_NOTIMPL.
        /// </summary>
        public virtual void SetDataInfo(String name, String unit, String description) => throw Unsupported.Error;
    }
    partial class CUserDataBlock
    {
        public unsafe CUserDataBlock(ICS_UserDataBlock* nativeInterface) : base(nativeInterface) { }
        /// <summary>
        /// Find and FindAt throw rather than reporting a missing name with null or a negative
        /// index.
        /// </summary>
        public virtual ICUserData Find(String name) => throw Unsupported.Error;
        public virtual ICUserData GetVal(Int32 pos) => throw Unsupported.Error;
        public virtual ICUserDataBlock Clone() => throw Unsupported.Error;
        public virtual Int32 FindAt(String name) => throw Unsupported.Error;
        /// <summary>
        /// Size and IsEmpty throw, so an empty block cannot be detected through them.
        /// </summary>
        public virtual Int32 Size => throw Unsupported.Error;
        public virtual String Section => throw Unsupported.Error;
        public virtual bool IsEmpty => throw Unsupported.Error;
        /// <summary>
        /// AddVal and Assign throw whatever position or value is given.
        /// </summary>
        public virtual void AddVal(ICUserData value) => throw Unsupported.Error;
        public virtual void Assign(Int32 pos, ICUserData value) => throw Unsupported.Error;
    }
    partial class CDutyCycleVariable
    {
        public unsafe CDutyCycleVariable(ICS_DutyCycleVariable* nativeInterface) : base(nativeInterface) { }
        public virtual Double[] Samples => throw Unsupported.Error;
        public virtual Int32 Dimension => throw Unsupported.Error;
        public virtual Int32 NumberOfBreakpointAxes => throw Unsupported.Error;
        /// <summary>
        /// axis is not range-checked, and every axis getter returns EN_NOTIMPL with a null or zero
        /// out value.
        /// </summary>
        public virtual ScommHResult GetAxisBreakpointDescriptions(Int32 axis, out String[] breakpointDescriptions) { breakpointDescriptions = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetAxisBreakpoints(Int32 axis, out Double[] breakpoints) { breakpoints = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// The two GetAxisType overloads differ only in their out type, so the declared type of the
        /// caller's variable, the enum or Int32, picks which one runs; both give the default value.
        /// </summary>
        public virtual ScommHResult GetAxisType(Int32 axis, out ICDutyCycleVariable.AxisType type) { type = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetAxisType(Int32 axis, out Int32 type) { type = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetAxisUnit(Int32 axis, out String unit) { unit = default; return ScommHResult.EN_NOTIMPL; }
        public virtual String Label => throw Unsupported.Error;
        public virtual String SampleUnit => throw Unsupported.Error;
        public virtual String UniqueId => throw Unsupported.Error;
    }
}
namespace Smapi
{
    partial class CUserDataBlockFactory
    {
        /// <summary>
        /// Both factories throw Unsupported.Error from each CreateInstance overload instead of
        /// returning null, and the name and capacity arguments are never read.
        /// </summary>
        public virtual ICUserDataBlock CreateInstance() => throw Unsupported.Error;
        public virtual ICUserDataBlock CreateInstance(String name, Int32 capacity) => throw Unsupported.Error;
    }
    partial class CUserDataFactory
    {
        public virtual ICUserData CreateInstance() => throw Unsupported.Error;
        public virtual ICUserData CreateInstance(String name) => throw Unsupported.Error;
    }
}
