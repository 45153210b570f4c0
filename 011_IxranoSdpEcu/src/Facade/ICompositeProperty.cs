/*
 * A property built from two ISdpFp values, X and Y, with its own read-only flag.
 */
namespace Ixrano.Sdp.Ecu.Facade
{
    public interface ICompositeProperty : IProperty
    {
        ISdpFp SdpFpX { get; set; }

        ISdpFp SdpFpY { get; set; }

        bool IsReadOnly { get; }
    }
}
