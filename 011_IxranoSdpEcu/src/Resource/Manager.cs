namespace Ixrano.Sdp.Ecu.Resource {
    using System;
    using System.Collections.Generic;

    using Ixrano.Sdp.Ecu.Facade.Resource;
    using Ixrano.Sdp.ResourceFramework;

    /// <summary>
    /// Process-wide singleton over the "ECU" resource database; it caches servers by complete
    /// number and CAN address.
    /// </summary>
    internal class Manager : IDisposable {
        /// <summary>
        /// Returns a requested Server
        /// </summary>
        /// <param name="completeNumber">If completeNumber in SOP is longer than 14 characters use the mcnr (first 14 characters) otherwise use full length</param>
        public IServer GetServer(string completeNumber, string canAddress) {
            IServer server = null;

            // Example: complete number "123" and address "10" give the key "123:10".
            var key = string.Format("{0}:{1}", completeNumber, canAddress);
            if(_servers.TryGetValue(key, out server))
                return server;

            // An IdenticalECU entry redirects to its master complete number, but cache keys still
            // use the requested number.
            string mcnr = completeNumber;
            var tmpPlc = _dataBaseBackend.GetPlc("IdenticalECU", completeNumber);
            if(tmpPlc != null)
                mcnr = tmpPlc.GetAttribute("MasterCompleteNumber").ToString();

            tmpPlc = _dataBaseBackend.GetPlc("ECU", mcnr);
            if(tmpPlc != null) {
                // Every server under the ECU is cached at once, so later lookups for other
                // addresses hit the cache.
                foreach(var plc in tmpPlc.Children) {
                    var s = new Server(plc);
                    var sKey = completeNumber + ":" + s.CanAddress;
                    _servers[sKey] = s;
                    // Returns null if the ECU has no server at the requested address.
                    if(sKey == key)
                        server = s;
                }
            }
            else {
                // Fallback for unknown ECUs: each child is stored under the same key, so the last
                // child is the one kept and returned.
                tmpPlc = _dataBaseBackend.GetPlc("ECU", "unknown");
                if(tmpPlc != null) {
                    foreach(var plc in tmpPlc.Children) {
                        server = new Server(plc);
                        _servers[key] = server;
                    }
                }
            }
            return server;
        }

        /// <summary>
        /// Function used to retrive the operational data variable list for a specified server from the PCL database.
        /// </summary>
        public IPLC GetOperationalDataVariableList(string serverName) {
            IPLC serverDiagnosticProtocol = GetServerDiagnosticProtocol(serverName);

            string dataListName = string.Empty;
            IPLC variableList = null;
            // Null if the protocol is missing or has no SdpOperationalDataList attribute.
            if(serverDiagnosticProtocol != null && serverDiagnosticProtocol.GetAttribute("SdpOperationalDataList", ref dataListName)) {
                variableList = _dataBaseBackend.GetPlc("SdpOperationalDataList", dataListName);
            }

            return variableList;
        }

        /// <summary>
        /// Function used to extract a list of property in PLC format from the resource database.
        /// </summary>
        /// <param name="serverName"> Server name used to find corresponding PLC</param>
        /// <returns> Returns a IPLC containing plc objects of properties.</returns>
        public IPLC GetPropertyList(string serverName) {
            IPLC propertyPlc = _dataBaseBackend.GetPlc("SdpPropertyList", serverName);
            return propertyPlc;
        }

        /// <summary>
        /// Function used to extract a list of IO in PLC format from the resource database.
        /// </summary>
        /// <param name="serverName"> Server name used to find corresponding PLC</param>
        /// <returns> Returns a IPLC containing plc objects of IO.</returns>
        public IPLC GetIoList(string serverName) {
            IPLC ioPlc = _dataBaseBackend.GetPlc("SdpIoList", serverName);
            return ioPlc;
        }

        public IPLC GetSystemErrorCode(string systemErrorCodeListId) {
            IPLC systemErrorCodePlc = _dataBaseBackend.GetPlc("SystemErrorCodeList", systemErrorCodeListId);
            return systemErrorCodePlc;
        }

        void IDisposable.Dispose() {
            _dataBaseBackend.Close();
        }

        internal IPLC GetServerDiagnosticProtocol(string serverName) {
            IPLC sdp = _dataBaseBackend.GetPlc("ServerDiagnosticProtocol", serverName);
            return sdp;
        }

        public static Manager Instance {
            get { return _instance; }
        }

        private static readonly Manager _instance = new Manager();

        private readonly IPlcBuilder _dataBaseBackend = Factory.CreatePlcBuilderFromConfiguration("ECU");

        private readonly Dictionary<string, IServer> _servers = new Dictionary<string, IServer>();

        private Manager() { }
    }
}
