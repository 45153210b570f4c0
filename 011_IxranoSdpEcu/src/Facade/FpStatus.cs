/*
 * Status reported by ISdpFp.Status, stored as ushort; 0 to 4 are consecutive and
 * InformationNotAvailable sits apart at 0xffff.
 */
namespace Ixrano.Sdp.Ecu.Facade
{
    public enum FpStatus : ushort
    {
        Ok                          = 0,
        NotValid                    = 1,
        ValueOutOfRange             = 2,
        ValueUndefined              = 3,
        ReadOnly                    = 4,
        InformationNotAvailable     = 0xffff
    }
}
