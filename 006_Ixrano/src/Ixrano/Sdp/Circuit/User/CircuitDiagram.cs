using System.Collections.Generic;

namespace Ixrano.Sdp.Circuit.User
{
    /// <summary>
    /// The placed diagram of one circuit, filled by the native place and route controllers: its
    /// components, its wires and the names of its primary ECU servers.
    /// </summary>
    public class CircuitDiagram
    {
        private List<CircuitComponent> _components = new List<CircuitComponent>();
        private List<Connection> _connections = new List<Connection>();
        private List<string> _primaryECUServers = new List<string>();

        public List<CircuitComponent> Components
        {
            get { return _components; }
        }

        public List<Connection> Connections
        {
            get { return _connections; }
        }

        public List<string> PrimaryECUServers
        {
            get { return _primaryECUServers; }
        }
    }
}
