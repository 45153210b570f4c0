/*
 * Internal struct whose only member is an enum of value kinds numbered from zero.
 */
namespace ecu
{
    internal struct IIOService
    {
        public enum VALUETYPE { IXRANO_STATE = 0, DISCRETE, CONTINUOUS, TEXTVALUE }
    }
}
