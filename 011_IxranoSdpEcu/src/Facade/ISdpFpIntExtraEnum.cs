/*
 * Integer value with limits plus a discrete extra value and its default; unlike the decimal form,
 * it has no default value or resolution.
 */
using Ixrano.Sdp.Ecu.Facade.Resource;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface ISdpFpIntExtraEnum : ISdpFpExtraValue
    {
        long Value { get; }
        long MinValue { get; }
        long MaxValue { get; }
        IDiscreteValue ExtraValue { get; }
        IDiscreteValue DefaultExtraValue { get; }
        string ExtraValueFromScomm { get; }
    }
}
