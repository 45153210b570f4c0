/*
 * Coordinates a set of specific services on one server with native read and activate request
 * handlers held in handle wrappers. Services are added to a list and looked up by request name,
 * and periodic reading is stopped through the read handler, guarded by a flag. Disposal runs in
 * order: stop reading, destroy and reset each native handler that is set, dispose the base, then
 * dispose both wrappers. Each step sits in a finally, so later steps still run if earlier ones
 * throw.
 */
using UF = Ixrano.Sdp.UserFramework;
using UI = Ixrano.Sdp.UserFramework.UI;
using System.Collections.Generic;
using System;
using Ixrano.Sdp.LogHandler;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// The class may be instantiated as an eventhandler
    /// </summary> 
    public partial class SpecificServiceReaderActivator : ServerRequestListener, ISpecificServiceReaderActivator
    {
        private List<ISpecificService> _specificServices;
        private readonly UF.Util.NativeHandleWrapper _readRequestHandler;
        private readonly UF.Util.NativeHandleWrapper _activateRequestHandler = null;
        private unsafe ecu.ent.Server *_server=null;
        private IServer _managedServer = null;
        /// <summary>
        /// True while periodic reading runs; StopReading clears it only when the read handler is
        /// set.
        /// </summary>
        private bool _isReading = false;
        private Dictionary<string, int> _specificServiceResultIndex = new Dictionary<string, int>();

        private unsafe void destruct()
        {
            StopReading();
            // Each handler is destroyed only if it holds a pointer, and is then reset.
            if (_readRequestHandler.Get() != null)
            {
                fe_destroy(_readRequestHandler);
                _readRequestHandler.Reset();
            }
            if (_activateRequestHandler.Get() != null)
            {
                fe_destroy(_activateRequestHandler);
                _activateRequestHandler.Reset();
            }
        }

        public virtual void Add(ISpecificService specificService)
        {
            _specificServices.Add(specificService);
        }

        public virtual unsafe void StopReading()
        {
            if (_isReading == true)
            {
                if (_readRequestHandler.Get() != null)
                {
                    fe_requestStopPeriodicReading(_readRequestHandler);
                    _isReading = false;
                }
            }
        }

        public virtual IServer Server
        {
            get
            {
                return _managedServer;
            }
        }

        public virtual ICollection<ISpecificService> SpecificServices 
        {
            get
            {
                // Returns the list itself, so additions made through this collection show up in
                // lookups.
                return _specificServices;
            }
        }

        private ISpecificService FindService(string key)
        {
            // Linear search that returns the first service whose request name matches exactly, or
            // null if none does; when names are duplicated, the earlier service wins.
            foreach (ISpecificService mcs in SpecificServices)
            {
                if (mcs.RequestName == key)
                {
                    return mcs;
                }
            }
            return null;
        }

        private string getResourceText(string key)
        {
            string retVal = UI.UIResources.Get<string>("ECU", key);
            // A missing or empty text is logged as an error and replaced by an empty string, so
            // callers never get null.
            if (String.IsNullOrEmpty(retVal))
            {
                Log.WriteErrorLogEvent("ECU resource text for text identifier <" + key + "> not available.");
                return String.Empty;
            }
            return retVal;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    destruct();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        try { _activateRequestHandler.Dispose(); }
                        finally
                        {
                            try { _readRequestHandler.Dispose(); }
                            finally { }
                        }
                    }
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
