/*
 * A property backed by a single ISdpFp value.
 */
namespace Ixrano.Sdp.Ecu.Facade
{
    public interface ISimpleProperty : IProperty
    {
        ISdpFp SdpFp { get; }
    }
}
