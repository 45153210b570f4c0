/*
 * Base for vector forms, with a settable element count and a default-value flag.
 */
namespace Ixrano.Sdp.Ecu.Facade
{
    public interface ISdpFpVector : ISdpFp
    {
        bool HasDefaultValue { get; }
        int Dimension { get; set; }
    }
}
