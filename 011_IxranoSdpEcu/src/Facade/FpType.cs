/*
 * Value kind reported by ISdpFp.Type, stored as ushort; kinds run from 1 to 10, NoType is 0xFFFF,
 * and 0 names no kind.
 */
namespace Ixrano.Sdp.Ecu.Facade
{
    public enum FpType : ushort
    {
        Bool = 1,
        Enum = 2,
        Int = 3,
        Float = 4,
        IntExtraEnum = 5,
        FloatExtraEnum = 6,
        IntVector = 7,
        FloatVector = 8,
        EnumExtraInt = 9,
        EnumExtraFloat = 10,

        NoType = 0xFFFF
    }
}
