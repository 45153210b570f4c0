/*
 * Decimal value with limits, default and resolution, plus a discrete extra value, its default, and
 * ExtraValueFromScomm holding the extra value as text.
 */
using Ixrano.Sdp.Ecu.Facade.Resource;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface ISdpFpDecimalExtraEnum : ISdpFpExtraValue
    {
        decimal Value { get; }
        decimal MinValue { get; }
        decimal MaxValue { get; }
        decimal DefaultValue { get; }
        decimal Resolution { get; }
        long DecimalPlaces { get; }

        IDiscreteValue ExtraValue { get; }
        IDiscreteValue DefaultExtraValue { get; }
        string ExtraValueFromScomm { get; }
    }
}
