namespace Ixrano.Sdp.ECU.User
{
    public partial class Server
    {
        private unsafe Server(ecu.IServer* server)
        {
            _nativeServer = server;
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
