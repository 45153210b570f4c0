/*
 * Integer vector form of ISdpFp: per-element values, limits and defaults, with one shared
 * resolution.
 */
namespace Ixrano.Sdp.Ecu.Facade
{
    public interface ISdpFpIntVector : ISdpFpVector
    {
        long[] Values { get; }
        long[] MinValues { get; }
        long[] MaxValues { get; }
        long[] DefaultValues { get; }
        long Resolution { get; }
    }
}
