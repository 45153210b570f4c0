/*
 * Event arguments that carry one ISdpServer, set once by the internal constructor.
 */
namespace Ixrano.Sdp.Ecu.Facade {
    using System;

    public class PropertiesRemovedHandlerArgs : EventArgs
    {
        public ISdpServer SdpServer { get; private set; }

        internal PropertiesRemovedHandlerArgs(ISdpServer sdpServer)
        {
            SdpServer = sdpServer;
        }
   }
}
