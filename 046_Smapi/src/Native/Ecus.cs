/*
 * Declares ECU type markers and wrappers around a native common ECU pointer whose own service
 * methods all answer EN_NOTIMPL. The interfaces from ICA4 to ICBCI1 add no members to ICCommonEcu,
 * so they differ only as types. Each wrapper class hands its ICS_CommonECU pointer to the
 * CCommonEcu constructor and gets the common services from there. Its own virtual methods return
 * at once without touching the pointer: they set any out parameter to null, false or zero and
 * leave ref parameters as passed. Because the methods are virtual, a derived class can override
 * one service and keep the rest.
 */
using Smapi.Collections;
using Smapi.Errors;

namespace Smapi.Ecus
{
    /// <summary>
    /// VehicleTypes has one member, Base, and its value 0 is also what default(VehicleTypes) gives,
    /// so an unset field of this type reads as Base.
    /// </summary>
    public enum VehicleTypes
    {
        Base = 0
    }

    /// <summary>
    /// These interfaces declare nothing, so an is or as test against one of them tells only which
    /// type an ECU object was made as, not any added service.
    /// </summary>
    public interface ICA4 : ICCommonEcu { }
    public interface ICECU : ICCommonEcu { }
    public interface ICTCO : ICCommonEcu { }
    public interface ICTCOSC1 : ICCommonEcu { }
    public interface ICTCOSC2 : ICCommonEcu { }
    public interface ICC200 : ICCommonEcu { }
    public interface ICTPM : ICCommonEcu { }
    public interface ICWTA : ICCommonEcu { }
    public interface ICZF : ICCommonEcu { }
    public interface ICZF3 : ICCommonEcu { }
    public interface ICTEST : ICCommonEcu { }
    public interface ICBMU5 : ICCommonEcu { }
    public interface ICBCI1 : ICCommonEcu { }

    /// <summary>
    /// Control units whose own services are carried out by the native library alone; the common
    /// ECU services are those of CCommonEcu.
    /// </summary>
    internal class CLAS : Smapi.CCommonEcu, ICLAS
    {
        /// <summary>
        /// The native pointer goes unchanged to CCommonEcu; the class declares no fields of its
        /// own, so all its state lives in the base class.
        /// </summary>
        public unsafe CLAS(ICS_CommonECU* pEcu) : base(pEcu) { }
        public virtual ScommHResult LockBBS() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult UnlockBBS(string pincode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult UnlockLas(string pincode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult LockLas(string pincode, string encryptionCode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SecurityAccessForPinCode(byte b0, byte b1, byte b2) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// C# requires an out parameter to be assigned on every path, so code is set to null before
        /// EN_NOTIMPL returns; a caller must check the result before using code.
        /// </summary>
        public virtual ScommHResult GetCode(string codeName, out string code) { code = null; return ScommHResult.EN_NOTIMPL; }
    }

    internal class CLAS2 : Smapi.CCommonEcu, ICLAS2
    {
        public unsafe CLAS2(ICS_CommonECU* pEcu) : base(pEcu) { }
        public virtual ScommHResult GetCode(string codeName, out string code) { code = null; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// The ref status is neither read nor written, so the caller's value stays as it was passed
        /// when EN_NOTIMPL comes back.
        /// </summary>
        public virtual ScommHResult ReadBBSStatus(ref byte status) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ReadECUTypeStatus(ref byte status) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ReadLASLockedStatus(ref byte status) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ReadNumberOfRemoteControlsStatus(ref byte status) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult ReadTimeUnlockingStatus(ref byte status) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SecurityAccessBarcode(string accessMode, string barcode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SecurityAccessEncryptionCode(string accessMode, string encryptionCode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SecurityAccessPincode(string accessMode, string pincode) => ScommHResult.EN_NOTIMPL;
    }

    internal class CCOO6 : Smapi.CCommonEcu, ICCOO6
    {
        public unsafe CCOO6(ICS_CommonECU* pEcu) : base(pEcu) { }
        public virtual ScommHResult GetCode(string codeName, out byte[] code) { code = null; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult GetSavedKeyCodeAfterTimeSecond(byte[] key, bool hasEDC) => ScommHResult.EN_NOTIMPL;
    }

    internal class CCOO7 : Smapi.CCommonEcu, ICCOO7
    {
        public unsafe CCOO7(ICS_CommonECU* pEcu) : base(pEcu) { }
        public virtual ScommHResult EOLResetImmo(string barcode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult EOLProgramImmo(bool withKeys, string encryptionCode, string pincode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult EOLProgramImmo(bool withKeys, string barcode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult EOLMarryImmoUnits() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult EOLSendImmoCodesToLas1(string barcode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult EOLResetImmoCodesInLas1(string barcode) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult GetNoImmoCode(out string pincode) { pincode = null; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// valid is set to false, so a caller that reads it without checking the result sees the
        /// barcode as not valid.
        /// </summary>
        public virtual ScommHResult EOLVerifyBarcode(string barcode, out bool valid) { valid = false; return ScommHResult.EN_NOTIMPL; }
    }

    internal class CS6_BOOT : Smapi.CCommonEcu, ICS6_BOOT
    {
        public unsafe CS6_BOOT(ICS_CommonECU* pEcu) : base(pEcu) { }
        /// <summary>
        /// checkSum comes back as 0, and only the EN_NOTIMPL result tells it apart from a real
        /// checksum of 0.
        /// </summary>
        public virtual ScommHResult RequestHighSpeedDownload(uint address, byte numberOfBytes, byte[] data, out byte checkSum) { checkSum = 0; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult RequestHighSpeedDownloadParallel(uint address, ushort enabledBlocks, byte[] data, out byte checkSum) { checkSum = 0; return ScommHResult.EN_NOTIMPL; }
    }

    internal class COPC4_BOOT : Smapi.CCommonEcu, ICOPC4_BOOT
    {
        public unsafe COPC4_BOOT(ICS_CommonECU* pEcu) : base(pEcu) { }
        public virtual ScommHResult RequestHighSpeedDownload(uint address, byte numberOfBytes, byte[] data, out byte checkSum) { checkSum = 0; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult RequestHighSpeedDownloadParallel(uint address, ushort enabledBlocks, byte[] data, out byte checkSum) { checkSum = 0; return ScommHResult.EN_NOTIMPL; }
    }
}
