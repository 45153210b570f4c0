/*
 * Base for ISdpFp forms that carry a discrete extra value alongside a number.
 */
namespace Ixrano.Sdp.Ecu.Facade
{
    public interface ISdpFpExtraValue : ISdpFp
    {
        bool IsValue { get; }
    }
}
