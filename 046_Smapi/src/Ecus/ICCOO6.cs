/*
 * ECU interface that adds a named code lookup returning bytes and a key-code call whose hasEDC
 * flag is marshalled as one byte.
 */
namespace Smapi.Ecus
{
    using Smapi.Errors;
    using System.Runtime.InteropServices;

    public interface ICCOO6 : ICCommonEcu
    {
        ScommHResult GetCode(string codeName, out byte[] code);
        ScommHResult GetSavedKeyCodeAfterTimeSecond(byte[] key, [MarshalAs(UnmanagedType.U1)] bool hasEDC);
    }
}
