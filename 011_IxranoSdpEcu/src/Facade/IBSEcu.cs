/*
 * Contract for the object that creates, looks up, disposes and releases ISdpServer instances,
 * removes their properties, and builds the properties that each ISopsServer gets from an IcsSops.
 */
using System.Collections.Generic;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface IBSEcu
    {
        IcsSops EcuSops { get; set; }

        ISdpServer CreateSdpServer(IcsCommonEcu icsCommonEcu);
        ICollection<ISdpServer> SdpServers { get; }
        ISdpServer GetSdpServer(string canAddr);
        ISdpServer GetSopsHolder(SopsHolder sopsHolder);

        Dictionary<ISopsServer, List<IProperty>> CreateSopsProperties(IcsSops sops);

        void RemoveProperties(ISdpServer sdpServer);

        void Dispose();
        void DisposeAllServers();
        void Release();
        void Release( ISdpServer server);
    }
}
