/*
 * Reads and writes data through an IcsSops, erases it, and exposes SdpErrorInformation.
 */
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.Scomm.Enterprise.Error;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface ISopsHandling
    {
        void ReadSopsData(IcsSops icsSops);
        void WriteSopsData(IcsSops icsSops);
        void EraseSopsData();

        SdpErrorInformation SdpErrorInformation { get; }
    }
}
