/*
 * A lazily created singleton that loads the SCOMM database through a factory and serves error code
 * lookups from it. Internal error codes are read once from the "InternalErrorCodeList" entry and
 * keyed by name. External codes come from the "SCOMM" or "SCOMM_GROUP" list and are keyed by their
 * integer name. Each external code is linked to the internal code named in its
 * InternalErrorCodeRef attribute. Every cache is filled on first use while
 * _lockObjectScommDatabase is held.
 */
namespace Ixrano.Sdp.Scomm.Resource
{
    using System;
    using System.Collections.Generic;

    using Ixrano.Sdp.LogHandler;
    using Ixrano.Sdp.ResourceFramework;
    using Ixrano.Sdp.Scomm.Hardware.Facade.Resource;

    /// <summary>
    /// The Singleton resource manager responsible for providing resources for the scomm application. 
    /// </summary>
    public sealed class ResourceManager : IDisposable
    {
        /// <summary>
        /// Used as the source name passed to every Log call in this class.
        /// </summary>
        private const string _filename = "Scomm.Resource.Manager";

        private static readonly object _lockObject = new object();
        /// <summary>
        /// Kept separate from _lockObject, so error lookups do not contend with singleton creation.
        /// </summary>
        private static readonly object _lockObjectScommDatabase = new object();

        private static ResourceManager _instance = null;

        private readonly IConnectWirelessResourceHandler _connectWirelessResourceHandler;
        private readonly IPlcBuilder _databaseBackend;
        /// <summary>
        /// Null until the first request; filled from the "SCOMM" list.
        /// </summary>
        private Dictionary<int, ExternalErrorCode> _externalErrorCodes;
        /// <summary>
        /// Null until the first request; filled from the "SCOMM_GROUP" list.
        /// </summary>
        private Dictionary<int, ExternalErrorCode> _externalErrorCodesGroup;

        /// <summary>
        /// Shared by GetInternalErrorCode and by both external dictionaries, so internal codes are
        /// loaded only once.
        /// </summary>
        private Dictionary<string, InternalErrorCode> _internalErrorCodeDict;

        private ResourceManager()
        {
            Log.WriteDeveloperLogEvent("Constructing scomm resource manager.", _filename);

            _databaseBackend = Factory.CreatePlcBuilderFromConfiguration("SCOMM_");

            if (_databaseBackend == null)
            {
                Log.WriteFatalLogEvent(@"Could not load the scomm database!", _filename);

                // Because the constructor throws, _instance stays null and the next Instance call
                // tries construction again.
                throw new NullReferenceException(@"Could not load the scomm database!");
            }
            else
            {
                _connectWirelessResourceHandler = new ConnectWirelessResourceHandler();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        public static ResourceManager Instance
        {
            get
            {
                ResourceManager resourceManager;

                lock (_lockObject)
                {
                    // The check and the assignment happen under one lock, so concurrent first
                    // callers still build only one instance.
                    resourceManager = _instance ?? (_instance = new ResourceManager());
                }

                return resourceManager;
            }
        }

        public IConnectWirelessResourceHandler GetConnectWirelessResourceHandler()
        {
            return _connectWirelessResourceHandler;
        }

        public InternalErrorCode GetInternalErrorCode(string internalErrorKeyReference)
        {
            InternalErrorCode ret;

            lock (_lockObjectScommDatabase)
            {
                var dict = GetInternalErrorCodes();

                // The first call loads the whole internal list. An unknown key throws
                // KeyNotFoundException.
                ret = dict[internalErrorKeyReference];
            }

            return ret;
        }

        public ExternalErrorCode GetExternalErrorCode(int errorCode)
        {
            ExternalErrorCode ret;

            lock (_lockObjectScommDatabase)
            {
                /*
                 * Lazy initialization
                 */
                if (_externalErrorCodes == null)
                {
                    _externalErrorCodes = GetExternalErrorCodes("SCOMM");
                }

                // Unlike GetInternalErrorCode, an unknown code returns null instead of throwing.
                if (_externalErrorCodes.TryGetValue(errorCode, out var value))
                {
                    ret = value;
                }
                else
                {
                    ret = null;
                }
            }

            return ret;
        }

        /// <summary>
        /// This method will create an external error code from the IPLC converting the
        /// InternalErrorKeyRef to an existing InternalErrorCode.
        /// </summary>
        /// <param name="plc"></param>
        /// <returns></returns>
        public ExternalErrorCode CreateExternalErrorCode(IPLC plc)
        {
            // GetInternalErrorCode takes the database lock itself. The object created here is not
            // added to any cache.
            var internalErrorKeyReference = plc.GetAttribute("InternalErrorCodeRef").ToString();

            var internalError = GetInternalErrorCode(internalErrorKeyReference);

            return new ExternalErrorCode(plc, internalError);
        }

        public ExternalErrorCode GetExternalErrorCodeGroup(int errorCode)
        {
            ExternalErrorCode ret;

            lock (_lockObjectScommDatabase)
            {
                /*
                 * Lazy initialization
                 */
                if (_externalErrorCodesGroup == null)
                {
                    _externalErrorCodesGroup = GetExternalErrorCodes("SCOMM_GROUP");
                }

                if (_externalErrorCodesGroup.TryGetValue(errorCode, out var value))
                {
                    ret = value;
                }
                else
                {
                    ret = null;
                }
            }

            return ret;
        }

        private Dictionary<int, ExternalErrorCode> GetExternalErrorCodes(string id)
        {
            // Callers invoke this while holding _lockObjectScommDatabase, and the result is only
            // stored after the loop ends.
            var listPlc = _databaseBackend.GetPlc("ExternalErrorCodeList", id);

            if (listPlc == null)
            {
                throw new NullReferenceException(@"GetExternalErrorCodes()");
            }

            var internalErrorCodes = GetInternalErrorCodes();

            var externalErrorCodes = new Dictionary<int, ExternalErrorCode>();

            foreach (IPLC child in listPlc.Children)
            {
                var internalErrorKeyReference = child.GetAttribute("InternalErrorCodeRef").ToString();

                // Throws KeyNotFoundException when the reference names no loaded internal code.
                var internalError = internalErrorCodes[internalErrorKeyReference];

                var externalError = new ExternalErrorCode(child, internalError);

                // A duplicate Name makes Add throw, so the caller's field stays null and the next
                // lookup tries the load again.
                externalErrorCodes.Add(externalError.Name, externalError);
            }

            return externalErrorCodes;
        }

        private Dictionary<string, InternalErrorCode> GetInternalErrorCodes()
        {
            // Not locked here; every caller shown already holds _lockObjectScommDatabase.
            if (_internalErrorCodeDict != null)
            {
                return _internalErrorCodeDict;
            }

            // The resulting dictionary.
            _internalErrorCodeDict = new Dictionary<string, InternalErrorCode>();

            var listPlc = _databaseBackend.GetPlc("InternalErrorCodeList", "SCOMM");

            if (listPlc == null)
            {
                throw new NullReferenceException(@"GetInternalErrorCodes()");
            }

            foreach (IPLC child in listPlc.Children)
            {
                var internalError = new InternalErrorCode(child);

                // A duplicate internal error name makes Add throw ArgumentException.
                _internalErrorCodeDict.Add(internalError.Name, internalError);
            }

            return _internalErrorCodeDict;
        }
    }
}
