/*
 * Wraps native server and server-type pointers together with managed facade objects, and exposes
 * the facade server. It forwards the not-spare-part-adapted flag to the facade server when one is
 * set, and maps native IO value types onto facade IOServiceType values. Disposal here only clears
 * managed references.
 */
using System;

namespace Ixrano.Sdp.EcuWrapper.Enterprise
{
    public partial class Server : IDisposable
    {
        private unsafe ecu.IServer* _server;
        private unsafe ecu.IServerType* _serverType;
        private Ixrano.Sdp.ScommWrapper.IcsCommonEcu _icsCommonEcu;
        private Ixrano.Sdp.Ecu.Facade.ISdpServer _sdpServer;
        private System.Threading.Mutex _mutex;

        public Ixrano.Sdp.Ecu.Facade.ISdpServer SdpServer
        {
            get { return _sdpServer; }
        }

        public void SetIsNotSparePartAdapted(bool value)
        {
            // With no facade server, the flag is dropped without error.
            if (_sdpServer != null)
            {
                _sdpServer.NotSparePartAdapted = value;
            }
        }

        private Ixrano.Sdp.Ecu.Facade.Resource.IOServiceType Marshal(ecu.IIOService.VALUETYPE value)
        {
            // The result starts as the enum's zero value, so any VALUETYPE outside the four cases
            // below returns that default instead of throwing.
            Ixrano.Sdp.Ecu.Facade.Resource.IOServiceType result = new Ixrano.Sdp.Ecu.Facade.Resource.IOServiceType();

            switch (value)
            {
                case ecu.IIOService.VALUETYPE.IXRANO_STATE:
                    result = Ixrano.Sdp.Ecu.Facade.Resource.IOServiceType.IxranoState;
                    break;
                case ecu.IIOService.VALUETYPE.DISCRETE:
                    result = Ixrano.Sdp.Ecu.Facade.Resource.IOServiceType.Discrete;
                    break;
                case ecu.IIOService.VALUETYPE.CONTINUOUS:
                    result = Ixrano.Sdp.Ecu.Facade.Resource.IOServiceType.Continuous;
                    break;
                case ecu.IIOService.VALUETYPE.TEXTVALUE:
                    result = Ixrano.Sdp.Ecu.Facade.Resource.IOServiceType.Text;
                    break;
            }

            return result;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Nothing is released when called with disposing false, so this Dispose(bool) does no
            // cleanup on a finalizer path.
            if (disposing)
            {
                _icsCommonEcu = null;
                // Setting the field to null drops the reference without calling Close or Dispose
                // on the mutex.
                _mutex = null;
            }
        }
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
