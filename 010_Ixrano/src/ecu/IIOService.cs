/*
 * Nests a four-member value type enum inside the IIOService struct.
 */
namespace ecu
{
    public struct IIOService
    {
        public enum VALUETYPE
        {
            IXRANO_STATE,
            DISCRETE,
            CONTINUOUS,
            TEXTVALUE
        }
    }
}
