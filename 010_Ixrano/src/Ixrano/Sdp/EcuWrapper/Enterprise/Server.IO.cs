using System;
using System.Collections.Generic;
using System.Threading;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.EcuWrapper.Enterprise
{
    /// <summary>
    /// What ReadIO asks for: the value read, its limits or its expected value.
    /// </summary>
    public enum ReadModes
    {
        READ,
        LIMITS,
        EXPECTED
    }

    public partial class Server
    {
        /// <summary>
        /// Made by the native server of one control unit, which keeps a handle to it. Creates the
        /// SDP server of the unit and starts its worker; the IO work of the native server is
        /// handed on to it.
        /// </summary>
        public unsafe Server(ecu.IServer* server, ecu.IServerType* serverType, ICS_CommonECU* commonEcu)
        {
            _server = server;
            _serverType = serverType;
            _mutex = new Mutex();
            _icsCommonEcu = IcsCommonEcu.Marshal((IntPtr)commonEcu);
            _sdpServer = Ixrano.Sdp.Ecu.Factory.GetIBSManager().CreateSdpServer(_icsCommonEcu);
            _sdpServer.StartServerThread();
        }

        /// <summary>
        /// Called when the product is connected: as the native server of a control unit makes its
        /// bridge, one is made for every unit that answers on CAN and has no SDP server yet.
        /// </summary>
        public static unsafe void CreateServers(IcsProduct product)
        {
            List<IntPtr> commonEcus;
            product.ReadAllEcus(out commonEcus);
            foreach (IntPtr commonEcu in commonEcus)
            {
                if (Ixrano.Sdp.Ecu.Factory.GetIBSManager().GetSdpServer(IcsCommonEcu.Marshal(commonEcu).CanAddress) == null)
                {
                    new Server(null, null, (ICS_CommonECU*)commonEcu);
                }
            }
        }

        /// <summary>
        /// Reads the IO now (blocking) and hands the value to the native measurement manager.
        /// </summary>
        internal unsafe mmt.IMeasurement* ReadIO(string name, ReadModes mode)
        {
            _mutex.WaitOne();
            try
            {
                IIO io = _sdpServer.IOHandling.ReadIO(name);
                return Module1.CreateIoMeasurement(name, io.SdpUserData.UserData.Value, io.SdpUserData.UserData.Unit, (int)mode);
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        public void UpdateIO(string name, string value)
        {
            _sdpServer.IOHandling.UpdateIO(name, value);
        }

        public void ResetIO(string name)
        {
            _sdpServer.IOHandling.ResetIO(name);
        }

        public void ResetAllIO()
        {
            _sdpServer.IOHandling.ResetAllIO();
        }

        public void ResumeThread()
        {
            _sdpServer.ResumeThread();
        }

        public void SuspendThread()
        {
            _sdpServer.SuspendThread();
        }
    }
}
