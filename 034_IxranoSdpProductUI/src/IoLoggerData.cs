/*
 * Holds one server and the IOs picked for logging on it. AddIO skips an IO already present, so
 * each appears once, while RemoveIO and Clear shrink the list.
 */
using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// The IOs of one control unit that are ticked for logging.
    /// </summary>
    public class IoLoggerData
    {
        private readonly ISdpServer _sdpServer;
        private readonly List<Ixrano.Sdp.Ecu.Facade.IIO> _ios = new List<Ixrano.Sdp.Ecu.Facade.IIO>();

        public IoLoggerData(ISdpServer sdpServer)
        {
            _sdpServer = sdpServer;
        }

        public ISdpServer SdpServer
        {
            get { return _sdpServer; }
        }

        public List<Ixrano.Sdp.Ecu.Facade.IIO> IOs
        {
            get { return _ios; }
        }

        public void AddIO(Ixrano.Sdp.Ecu.Facade.IIO io)
        {
            // Contains uses the IIO's own equality, so an equal IO counts as a duplicate.
            if (!_ios.Contains(io))
            {
                _ios.Add(io);
            }
        }

        public void RemoveIO(Ixrano.Sdp.Ecu.Facade.IIO io)
        {
            // Removing an IO that is not in the list leaves it unchanged.
            _ios.Remove(io);
        }

        public void Clear()
        {
            _ios.Clear();
        }
    }
}
