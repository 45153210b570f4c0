using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.Scomm.Enterprise.Error;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    /// <summary>
    /// Holds information about an SDP Server object.
    /// </summary>
    internal class ServerInfo
    {
        /// <summary>
        /// Initializes a new object of the ServerInfo class.
        /// </summary>
        /// <param name="sdpServer">The SDP Server object.</param>
        public ServerInfo(SdpServer sdpServer)
        {
            // A new server info starts in the OK error state with its own error handling object.
            SdpServer = sdpServer;
            SdpErrorInformation = SdpErrorInformation.OkSdpErrorInformation;
            ServerErrorHandling = new ServerErrorHandling();
        }

        /// <summary>
        /// Gets the SDP Server object.
        /// </summary>
        public SdpServer SdpServer { get; private set; }

        /// <summary>
        /// Gets the ICS common ECU.
        /// </summary>
        public IcsCommonEcu IcsCommonEcu
        {
            get
            {
                // Forwards to the server, so it throws if the info was built with a null server.
                return SdpServer.IcsCommonEcu;
            }
        }

        /// <summary>
        /// Gets/sets the SDP error object.
        /// </summary>
        public SdpErrorInformation SdpErrorInformation { get; internal set; }

        /// <summary>
        /// Gets the server error handling object.
        /// </summary>
        public ServerErrorHandling ServerErrorHandling { get; private set; }
    }
}
