namespace Ixrano.Sdp.ECU.User
{
    public partial class Server
    {
        /// <summary>
        /// Wraps the native server of a control unit, with the CAN address of its bridge's SDP server.
        /// </summary>
        private unsafe Server(ecu.IServer* server)
        {
            _nativeServer = server;
            _canAddress = int.Parse(Module1.GetEnterpriseServer((ecu.ent.ServerBase*)server).SdpServer.CanAddress);
        }

        /// <summary>
        /// Asks the native server whether its control unit may be adapted as a spare part.
        /// </summary>
        public virtual unsafe bool IsSpaAllowed()
        {
            return Module1.IsSpaAllowed(_nativeServer);
        }
    }
}
