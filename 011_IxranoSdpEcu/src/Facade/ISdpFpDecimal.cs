/*
 * Decimal form of ISdpFp with limits, default, resolution and number of decimal places.
 */
using Ixrano.Sdp.Ecu.Facade.Resource;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface ISdpFpDecimal : ISdpFp
    {
        decimal Value { get; }
        decimal MinValue { get; }
        decimal MaxValue { get; }
        decimal DefaultValue { get; }
        decimal Resolution { get; }
        long DecimalPlaces { get; }
    }
}
