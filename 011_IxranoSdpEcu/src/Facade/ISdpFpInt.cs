/*
 * Integer form of ISdpFp, using long for the value, limits, default and resolution.
 */
namespace Ixrano.Sdp.Ecu.Facade
{
    public interface ISdpFpInt : ISdpFp
    {
        long Value { get; }
        long MinValue { get; }
        long MaxValue { get; }
        long DefaultValue { get; }
        long Resolution { get; }
    }
}
