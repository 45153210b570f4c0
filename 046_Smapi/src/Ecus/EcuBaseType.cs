/*
 * Internal byte-sized ECU category; Undefined sits at 0xff, outside the 0 to 4 range.
 */
namespace Smapi.Ecus
{
    internal enum EcuBaseType : byte
    {
        Undefined = 0xff,
        Test = 3,
        CommonEcu = 2,
        DefaultEcu = 1,
        Specific = 0,
        Ecu = 4
    }
}
