/*
 * Decimal vector form of ISdpFp: per-element values, limits and defaults, with a single resolution
 * for all elements.
 */
namespace Ixrano.Sdp.Ecu.Facade
{
    public interface ISdpFpDecimalVector : ISdpFpVector
    {
        decimal[] Values { get; }
        decimal[] MinValues { get; }
        decimal[] MaxValues { get; }
        decimal[] DefaultValues { get; }
        decimal Resolution { get; set; }
        long DecimalPlaces { get; }
    }
}
