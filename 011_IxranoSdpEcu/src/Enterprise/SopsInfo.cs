namespace Ixrano.Sdp.Ecu.Enterprise
{
    using Ixrano.Sdp.Scomm.Enterprise.Error;

    /// <summary>
    /// Hold sops servers info
    /// </summary>
    internal class SopsInfo : ServerInfo
    {
        /// <summary>
        /// Null until a task is assigned.
        /// </summary>
        public SopsTask SopsTask { get; set; }

        /// <summary>
        /// Create a new instance of SopsInfo
        /// </summary>
        /// <param name="sdpServer">the associated sdp sops server</param>
        public SopsInfo(SdpServer sdpServer) : base(sdpServer)
        {
        }
    }
}
