/*
 * Keeps one process-wide registry of diagnostic server objects keyed by CAN address. Each server
 * is created on first request, and the same object is handed back afterwards. Creation, lookup and
 * single release share one lock with the lazy singleton accessor. Full disposal clears every
 * server, the static supervision object and the condition factory, then drops the singleton so the
 * next Instance call builds a fresh Manager. Assigning a new SOPS object first strips properties
 * from the registered servers, and SOPS property building turns each ECU of a SOPS object into a
 * server holding its properties and the non-empty property groups.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.ConditionFrameworkWrapper;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.EnterpriseFramework.ThreadHandling;
using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.Measurement;
using Ixrano.Sdp.ScommWrapper;
using IProperty = Ixrano.Sdp.Ecu.Facade.IProperty;
using IPropertyGroup = Ixrano.Sdp.Ecu.Facade.IPropertyGroup;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    public sealed class Manager : IBSEcu, IDisposable
    {
        /// <summary>
        /// Static, so one Supervision object is shared by every Manager instance; DisposeAllServers
        /// disposes it, and this initializer does not run again for a Manager created after
        /// disposal.
        /// </summary>
        internal static Supervision Supervision = new Supervision();
        private static Manager _instance = null;
        private static readonly object _lockObject = new object();
        private bool _disposed;
        /// <summary>
        /// Keyed by each server's CanAddress string, so at most one server is registered per
        /// address.
        /// </summary>
        private Dictionary<string, ISdpServer> _servers;
        private IcsSops _ecuSops;

        /// <summary>
        /// Gets the single instance of this type of object.
        /// </summary>
        public static IBSEcu Instance
        {
            get
            {
                // The lock makes the null check and the creation one step, so concurrent first
                // callers get the same object; it is the same lock used by server creation, lookup
                // and single release.
                lock (_lockObject)
                {
                    if (_instance == null)
                    {
                        _instance = new Manager();
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Private, so instances come only from Instance; the physical quantity creation and log
        /// file registration run once per Manager, which means again after each full disposal.
        /// </summary>
        private Manager()
        {
            _servers = new Dictionary<string, ISdpServer>();
            Ixrano.Sdp.Measurement.Factory.GetIBSManager().CreatePhysicalQuantity();
            Log.RegisterLogFile("SDP3Server.log", LogTarget.SdpAppDeveloper);
        }


        /// <summary>
        /// Disposes the server.
        /// </summary>
        public void Dispose()
        {
            // Checks the static field, not this object, so once disposal has cleared the
            // singleton, further Dispose calls on any Manager return here.
            if (_instance == null)
            {
                return;
            }
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the servers in dictionary order, empties the dictionary, then disposes the
        /// shared Supervision object and releases the condition factory; it runs without the lock
        /// and is public, so it can be called without disposing the Manager itself.
        /// </summary>
        public void DisposeAllServers()
        {
            foreach (var h in _servers)
            {
                h.Value.Dispose();
            }
            _servers.Clear();
            Supervision.Dispose();

            ConditionFactory.Release();
        }

        /// <summary>
        /// The _disposed flag turns repeat calls into no-ops; clearing _instance after the servers
        /// are gone lets Instance construct a new Manager later, while _servers becomes null, so
        /// this object must not be used for server calls afterwards.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                DisposeAllServers();
                _servers = null;
                _instance = null;
                Log.WriteDeveloperLogEvent("Disposed called on Manager");
            }
            _disposed = true;
        }

        /// <summary>
        /// Disposes the server.
        /// </summary>
        public void Release()
        {
            // Same guard as Dispose, so Release() and Dispose() behave alike.
            if (_instance == null)
            {
                return;
            }
            Dispose();
        }

        /// <summary>
        /// Disposes the server.
        /// </summary>
        /// <param name="server">
        /// The server.
        /// </param>
        public void Release(ISdpServer server)
        {
            // ContainsValue scans all values, so only a server held by this registry is removed
            // and disposed, using its CanAddress as the key; a server not registered here is left
            // undisposed.
            lock (_lockObject)
            {
                if (_servers.ContainsValue(server))
                {
                    _servers.Remove(server.CanAddress);
                    server.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets or sets the SOPS frame object.
        /// </summary>
        public IcsSops EcuSops
        {
            get
            {
                return _ecuSops;
            }
            set
            {
                // Properties are removed only when a SOPS object was already set, so the first
                // assignment clears nothing; servers without a properties handler, or with a null
                // or empty property collection, are skipped. The cast requires each handler to be
                // the concrete PropertiesHandling type, or an InvalidCastException is thrown.
                if (_ecuSops != null)
                {
                    foreach (var sdpServer in SdpServers)
                    {
                        var propertiesHandling = sdpServer.PropertiesHandling;
                        if (propertiesHandling == null)
                        {
                            continue;
                        }

                        var properties = propertiesHandling.Properties;
                        if (properties == null || properties.Count == 0)
                        {
                            continue;
                        }

                        ((PropertiesHandling)propertiesHandling).RemoveProperties();
                    }
                }
                _ecuSops = value;
            }
        }

        /// <summary>
        /// Same checks and cast as the EcuSops setter, but for one server, and the stored SOPS
        /// object is left untouched.
        /// </summary>
        public void RemoveProperties(ISdpServer sdpServer)
        {
            var propertiesHandling = sdpServer.PropertiesHandling;
            if (propertiesHandling == null)
            {
                return;
            }

            var properties = propertiesHandling.Properties;
            if (properties == null || properties.Count == 0)
            {
                return;
            }

            ((PropertiesHandling)propertiesHandling).RemoveProperties();
        }

        /// <summary>
        /// Gets the server object. If the server object does not exist it will be created.
        /// </summary>
        /// <param name="icsCommonEcu">
        /// The ICS common ECU..
        /// </param>
        /// <returns>
        /// The server object.
        /// </returns>
        public ISdpServer CreateSdpServer(IcsCommonEcu icsCommonEcu)
        {
            lock (_lockObject)
            {
                ISdpServer sdpServer;

                // An existing server is returned for a known CanAddress even if icsCommonEcu is a
                // different object, so the ECU argument only matters the first time an address is
                // seen.
                if (_servers.TryGetValue(icsCommonEcu.CanAddress, out sdpServer))
                {
                    return sdpServer;
                }

                sdpServer = new SdpServer(icsCommonEcu);
                // Stored under the new server's own CanAddress; Dictionary.Add throws
                // ArgumentException if that key is already present.
                _servers.Add(sdpServer.CanAddress, sdpServer);

                Log.WriteDeveloperLogEvent(LogTarget.SdpAppDeveloper, "Creation of " + sdpServer + " - done");
                return sdpServer;
            }
        }

        /// <summary>
        /// Gets all created server objects.
        /// </summary>
        public ICollection<ISdpServer> SdpServers
        {
            get
            {
                // Returns the dictionary's live value collection, read without the lock, so it
                // reflects later creations and releases rather than a snapshot.
                return _servers.Values;
            }
        }

        /// <summary>
        /// Gets a specified server object. Null may be returned if server does not exist.
        /// </summary>
        /// <param name="canAddr">
        /// CAN address. Ex. "33"
        /// </param>
        /// <returns>
        /// A server object.
        /// </returns>
        public ISdpServer GetSdpServer(string canAddr)
        {
            // Locked, like creation and release. Returns null for an unknown address.
            ISdpServer sdpServer = null;
            lock (_lockObject)
            {
                _servers.TryGetValue(canAddr, out sdpServer);
            }
            return sdpServer;
        }

        /// <summary>
        /// Gets a sops holder. Null may be returned if sops holder does not exist.
        /// </summary>
        /// <param name="sopsHolder">
        /// The server. Ex. EMS, COO, ICL
        /// </param>
        /// <returns>
        /// A server object.
        /// </returns>
        public ISdpServer GetSopsHolder(SopsHolder sopsHolder)
        {
            // Each holder maps to a fixed CAN address string looked up through GetSdpServer, so
            // null comes back if that server has not been created yet; any other enum value falls
            // through to the exception.
            switch (sopsHolder)
            {
                case SopsHolder.EMS:
                    return GetSdpServer("0");
                case SopsHolder.COO:
                    return GetSdpServer("39");
                case SopsHolder.ICL:
                    return GetSdpServer("23");
                default:
                    break;
            }

            throw new ArgumentOutOfRangeException("sopsHolder");
        }

        /// <summary>
        /// Create SOPS properties.
        /// </summary>
        /// <param name="sops">SOPS object</param>
        /// <returns>Keys are SOPS servers, values are SOPS properties</returns>
        public Dictionary<ISopsServer, List<IProperty>> CreateSopsProperties(IcsSops sops)
        {
            Dictionary<ISopsServer, List<IProperty>> dict = new Dictionary<ISopsServer, List<IProperty>>();

            Dictionary<byte, IcsEcu> ecus = null;
            // GetEcus fills a dictionary keyed by a byte; that key is passed to the resource
            // lookup as its decimal text, for example key 39 becomes "39".
            sops.GetEcus(ref ecus);
            foreach (var kvp in ecus)
            {
                Ixrano.Sdp.Ecu.Facade.Resource.IServer serverRes = Ixrano.Sdp.Ecu.Resource.Manager.Instance.GetServer(kvp.Value.ComplNo, kvp.Key.ToString());

                // ECUs with no resource data are logged and skipped, so the result can have fewer
                // entries than the SOPS object has ECUs, and is empty when none match.
                if (serverRes == null)
                {
                    Log.WriteInfoLogEvent("Database information is missing for: " + kvp.Value.ComplNo, "Manager.cs");
                    continue;
                }
                Dictionary<string, IProperty> properties = CreateProperties(kvp.Value, serverRes);
                SopsServer sopsServer = new SopsServer() {
                    Resource = serverRes,
                    IcsEcu = kvp.Value,
                    Properties = properties,
                };
                // Create property groups
                Dictionary<string, IPropertyGroup> propGroups = CreatePropertyGroups(sopsServer);

                // Keys are collected first and removed in a second loop, because removing from a
                // dictionary while enumerating it makes the enumerator throw.
                var propGroupsToBeremoved = new List<string>();

                // Remove property groups without properties
                foreach (var propGroup in propGroups)
                {
                    if (propGroup.Value.HasProperties == false)
                    {
                        propGroupsToBeremoved.Add(propGroup.Key);
                    }
                }
                foreach (string p in propGroupsToBeremoved)
                {
                    propGroups.Remove(p);
                }
                sopsServer.PropertyGroups = propGroups;

                // The value is a new list built from the property dictionary's values, so later
                // additions to or removals from that dictionary do not change it.
                dict.Add(sopsServer, new List<IProperty>(sopsServer.Properties.Values));
            }

            return dict;
        }

        private Dictionary<string, IProperty> CreateProperties(IcsEcu icsEcu, Ixrano.Sdp.Ecu.Facade.Resource.IServer resServer)
        {
            // A new worker per call; sdpFp is built from the ECU first, and CreateProperty
            // combines it with the resource server into properties keyed by string.
            var propWorker = new PropertiesWorker();
            var sdpFp = propWorker.CreateSdpFp(icsEcu);
            return propWorker.CreateProperty(resServer, sdpFp);
        }

        private Dictionary<string, IPropertyGroup> CreatePropertyGroups(SopsServer sopsServer)
        {
            PropertiesWorker propWorker = new PropertiesWorker();
            // The group builder sees only this server's properties, wrapped in a PropertiesInfo
            // built with a null constructor argument, together with its resource data.
            PropertiesInfo pInfo = new PropertiesInfo(null) {
                Properties = sopsServer.Properties
            };
            return propWorker.CreatePropertyGroup(pInfo, sopsServer.Resource);
        }
    }
}
