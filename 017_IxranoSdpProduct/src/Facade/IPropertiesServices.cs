using System;
using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Product.Facade
{
    /// <summary>
    /// The accepted input, output and progress state, all properties in one product or a specific SDP server instance.
    /// </summary>
    public interface IPropertiesServices
    {
        /// <summary>
        /// Read support information on all properties
        /// Mask is read from CSC type 65, CPID 65535,"UC_pak_feature_mask"
        /// Reads current settings, from CSC types 64 or 66. (CPID 65535)
        /// Reads CVN.
        /// </summary>
        /// <param name="sdpServers">Collection of ISdpServer to be read from</param>
        /// <param name="progressAsyncCallback">Async delegate for progress notification</param>
        void ReadProperties(List<ISdpServer> sdpServers, ProgressAsyncCallback progressAsyncCallback);

        /// <summary>
        /// Synchronously Read Masks and Settings from all SDPServers
        /// </summary>
        /// <param name="progressAsyncCallback">Async delegate used for progress notification</param>
        void ReadPropertiesFromAllServers(ProgressAsyncCallback progressAsyncCallback);

        /// <summary>
        /// Adjust properties on a specific SDP instance
        /// </summary>
        /// <param name="sdpServer">SDP server instance whose settings will be adjusted</param>
        /// <param name="progressAsyncCallback">Async delegate for progress notifuication</param>
        void AdjustProperties(ISdpServer sdpServer, ProgressAsyncCallback progressAsyncCallback);

        /// <summary>
        /// Write Adjusted Properties as configuration to one or more SdpServers
        /// New CVNs, mask and settings will be written to SDPs
        /// </summary>
        /// <param name="sdpServers">Zero or more SdpServer that the new properties shall be written to</param>
        /// <param name="progressAsyncCallback">Async delegate for progress notification</param>
        void WriteProperties(List<ISdpServer> sdpServers, ProgressAsyncCallback progressAsyncCallback);

        /// <summary>
        /// Complement evaluated Sops with CVNs for specified SDP servers, using Crawler Tool inside IProduct.
        /// </summary>
        /// <param name="sdpServers">Collection of SdpServers with CVNs to be read</param>
        /// <param name="progressAsyncCallback">Async delegate for progress notification</param>
        void ComplementSops(List<ISdpServer> sdpServers, ProgressAsyncCallback progressAsyncCallback);

        /// <summary>
        /// End-to-end rebuild the product. Read existing properties from SDPs, adjust, and write back along with updated evaluated Sops.
        /// </summary>
        /// <param name="updatedSops">Evaluated Sops with CVN information to read from</param>
        /// <param name="readFromSdpServers">SDP servers to read previous properties from</param>
        /// <param name="writeToSdpServers">SDP servers to write to</param>
        /// <param name="progressAsyncCallback">Async delegate for progress notification</param>
        void RebuildProduct(IcsSops updatedSops, List<ISdpServer> readFromSdpServers,
                    List<ISdpServer> writeToSdpServers, ProgressAsyncCallback progressAsyncCallback);

        /// <summary>
        /// Roll back adjustment -- not yet implemented
        /// All non-default Settings to be set to default values. Default values are read from status 29
        /// Online Notes from status 26
        /// These values are remembered on a list where key is the ECU trace id (or litteral if not connected to SDP)
        /// </summary>
        /// <param name="sdpServer"></param>
        /// <returns></returns>
        [Obsolete("This is not yet implemented nor designed", true)]
        PropertyResult RollBackAdjustment(ISdpServer sdpServer);
    }
}
