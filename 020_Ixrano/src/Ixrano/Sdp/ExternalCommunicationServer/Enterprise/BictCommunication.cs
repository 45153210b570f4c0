/*
 * Hosts BictContract as a service on a local named pipe, at the base address plus
 * "BictCommunicationChannel". InitializeCommunication builds and opens the host and returns true.
 * Any exception is logged with its message and returns false. _host keeps the opened host
 * referenced.
 */
using System;
using System.ServiceModel;
using ExternalCommunicationServer;

namespace Ixrano.Sdp.ExternalCommunicationServer.Enterprise
{
    public class BictCommunication
    {
        private ServiceHost _host;

        internal BictCommunication()
        {
        }

        public bool InitializeCommunication()
        {
            Uri baseAddr = new Uri("net.pipe://localhost");
            try
            {
                _host = new ServiceHost(typeof(BictContract), baseAddr);
                _host.AddServiceEndpoint(typeof(InterfaceBict.IBict), new NetNamedPipeBinding(), "BictCommunicationChannel");
                _host.Open();
            }
            catch (System.Exception exception)
            {
                LogHandler.Log.WriteErrorLogEvent("Could not open Bict communicaton channel Error:" + exception.Message);
                return false;
            }
            return true;
        }
    }
}
