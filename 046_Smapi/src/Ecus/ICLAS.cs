/*
 * ECU interface with BBS and LAS lock and unlock calls, a security access call taking three bytes,
 * and a named code lookup returning a string.
 */
namespace Smapi.Ecus
{
    using Smapi.Errors;

    public interface ICLAS : ICCommonEcu
    {
        ScommHResult LockBBS();
        ScommHResult UnlockBBS(string pincode);
        ScommHResult UnlockLas(string pincode);
        ScommHResult LockLas(string pincode, string encryptionCode);
        ScommHResult SecurityAccessForPinCode(byte b0, byte b1, byte b2);
        ScommHResult GetCode(string codeName, out string code);
    }
}
