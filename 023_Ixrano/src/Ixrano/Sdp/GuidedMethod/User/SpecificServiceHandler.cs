/*
 * Groups specific-service reader activators, keyed by string, and passes start, stop and
 * activation calls on to each of them. The constructor creates empty collections and then calls
 * Initialize. Disposing stops all reading.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.User
{
    public partial class SpecificServiceHandler : IDisposable
    {
        private GuidedMethodModelWrapper _model;
        private Dictionary<string, ISpecificServiceReaderActivator> _readerActivators;
        private List<ISpecificService> _specificServices;

        public SpecificServiceHandler(GuidedMethodModelWrapper model)
        {
            _model = model;
            _readerActivators = new Dictionary<string, ISpecificServiceReaderActivator>();
            _specificServices = new List<ISpecificService>();
            // Both collections are created before Initialize is called, so neither is null when it
            // runs.
            Initialize();
        }

        public void StartReading()
        {
            foreach (var stationPresentInfo in _readerActivators.Values)
            {
                stationPresentInfo.StartReading();
            }
        }

        public void StopReading()
        {
            foreach (var stationPresentInfo in _readerActivators.Values)
            {
                stationPresentInfo.StopReading();
            }
        }

        /// <summary>
        /// Activate a specific service
        /// </summary>
        /// <param name="s">The specific service to activate</param>
        public void Activate(ISpecificService s)
        {
            // Matching uses each activator's own SpecificServices list, not this handler's list.
            // If no activator holds s, nothing happens; if several hold it, each one activates it.
            foreach (ISpecificServiceReaderActivator activator in _readerActivators.Values)
            {
                if (activator.SpecificServices.Contains(s))
                    activator.Activate(s);
            }
        }

        #region Properties

        public GuidedMethodModelWrapper Model
        {
            get { return _model; }
        }

        /// <summary>
        /// Specifies a list of specific services.
        /// </summary>
        public List<ISpecificService> SpecificServices
        {
            get { return _specificServices; }
            // The setter stores whatever list it is given, including null; Activate never reads
            // this list.
            set { _specificServices = value; }
        }

        public bool IsEmpty { get; set; }
        #endregion

        #region IDisposable implementation

        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path stops the readers; Dispose(false) does nothing here.
            if (disposing)
                StopReading();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
