/*
 * ECU interface with a string code lookup and five status reads, each writing one byte through a
 * ref parameter. It also has three security access calls, each pairing an accessMode string with a
 * barcode, an encryption code or a pincode.
 */
namespace Smapi.Ecus
{
    using Smapi.Errors;

    public interface ICLAS2 : ICCommonEcu
    {
        ScommHResult GetCode(string codeName, out string code);
        ScommHResult ReadBBSStatus(ref byte status);
        ScommHResult ReadECUTypeStatus(ref byte status);
        ScommHResult ReadLASLockedStatus(ref byte status);
        ScommHResult ReadNumberOfRemoteControlsStatus(ref byte status);
        ScommHResult ReadTimeUnlockingStatus(ref byte status);
        ScommHResult SecurityAccessBarcode(string accessMode, string barcode);
        ScommHResult SecurityAccessEncryptionCode(string accessMode, string encryptionCode);
        ScommHResult SecurityAccessPincode(string accessMode, string pincode);
    }
}
