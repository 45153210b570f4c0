/*
 * ECU interface with EOL immobilizer calls taking barcodes, encryption codes and pincodes, plus a
 * pincode read and a barcode check that returns a bool. EOLProgramImmo has two overloads: one
 * takes an encryption code and pincode, the other a barcode. withKeys is marshalled as one byte.
 */
namespace Smapi.Ecus
{
    using Smapi.Errors;
    using System.Runtime.InteropServices;

    public interface ICCOO7 : ICCommonEcu
    {
        ScommHResult EOLResetImmo(string barcode);
        ScommHResult EOLProgramImmo([MarshalAs(UnmanagedType.U1)] bool withKeys, string encryptionCode, string pincode);
        ScommHResult EOLProgramImmo([MarshalAs(UnmanagedType.U1)] bool withKeys, string barcode);
        ScommHResult EOLMarryImmoUnits();
        ScommHResult EOLSendImmoCodesToLas1(string barcode);
        ScommHResult EOLResetImmoCodesInLas1(string barcode);
        ScommHResult GetNoImmoCode(out string pincode);
        ScommHResult EOLVerifyBarcode(string barcode, out bool valid);
    }
}
