using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Ixrano.Sdp.ECU;
using Ixrano.Sdp.ECU.Diagnostics;
using System.Diagnostics;
namespace Ixrano.Sdp.GuidedMethod.User
{
    public partial class IOReadActivateHandler : IDisposable
    {
        #region Member Variables

        private GuidedMethodModelWrapper _model;

        /// <summary>
        /// Marks if the Readers are empty or not.
        /// </summary>
        private bool _isEmpty;

        /// <summary>
        /// Marks if the Collection contains control IO's or not.
        /// </summary>
        private bool _containsControlIO;

        private Dictionary<string, IIOReaderActivator> _readerActivators;

        private ObservableCollection<IActivatable> _activatables;

        private IIOActivationConditionListener _ioActivationConditionListener;

        #endregion

        #region Events

        public event EventHandler<ReadActivateEventArgs> ActivatableUpdated;

        #endregion

        #region Properties

        public GuidedMethodModelWrapper Model
        {
            get { return _model; }
            set { _model = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Start reading input on all devices.
        /// </summary>
        public void StartReading()
        {
            foreach (IIOReaderActivator activator in _readerActivators.Values)
            {
                activator.StartReading();
            }
        }

        /// <summary>
        /// Stop reading input on all devices.
        /// </summary>
        public void StopReading()
        {
            foreach (IIOReaderActivator activator in _readerActivators.Values)
            {
                activator.StopReading();
            }
        }

        /// <summary>
        /// Activate an IO with a defined pin.
        /// </summary>
        public void Activate(IActivatable a_activatable)
        {
            // Identify in which activator the activatable resides
            foreach (IIOReaderActivator activator in _readerActivators.Values)
            {
                // Only the first activator that holds the activatable is used. If none holds it,
                // nothing is activated.
                if (activator.Activatables.Contains(a_activatable))
                {
                    activator.Activate(a_activatable);
                    break;
                }
            }
        }

        /// <summary>
        /// Stop an IO that is currently being activated on its pin in the main pin collection.
        /// </summary>
        public void Deactivate(IActivatable a_activatable)
        {
            // Identify in which activator the activatable resides
            foreach (IIOReaderActivator activator in _readerActivators.Values)
            {
                if (activator.Activatables.Contains(a_activatable))
                {
                    // The pin is reset by IO name rather than by the activatable itself.
                    activator.ResetPin(a_activatable.IOService.IO.Name);
                    break;
                }
            }
        }

        /// <summary>
        /// Creates, initializes and registers the activation condition listener.
        /// </summary>
        public void RegisterIOActivationConditionListener()
        {

            TraceSources.Guide.TraceEvent(TraceEventType.Verbose, 1, "IOReadActivateHandler is listening to global activation condition");
            IECUFactory factory = NativeInterface.GetECUFactory();
            this._ioActivationConditionListener = factory.CreateIOActivatonConditionListener();
            // Each call creates a new listener from the native factory. Its state changes arrive
            // in ActivationConditionChanged until UnRegisterIOActivationConditionListener detaches
            // them.
            this._ioActivationConditionListener.ActivationConditionStateChanged += new EventHandler<ConditionStateChangedEventArgs>(this.ActivationConditionChanged);
        }

        /// <summary>
        /// Unregisters the activation condition listener.
        /// </summary>
        public void UnRegisterIOActivationConditionListener()
        {
            TraceSources.Guide.TraceEvent(TraceEventType.Verbose, 1, "Unregistering IOReadActivateHandler");
            // The null check lets this run without a prior registration, or more than once.
            if (this._ioActivationConditionListener != null)
            {
                this._ioActivationConditionListener.ActivationConditionStateChanged -= this.ActivationConditionChanged;
                this._ioActivationConditionListener = null;
            }
        }

        /// <summary>
        /// Returns the server the specific IO is activated on.
        /// </summary>
        /// <param name="ioService">The IO service to search for.</param>
        /// <returns>Associated server.</returns>
        public IServer GetServerFor(IIOService ioService)
        {
            // Matches on the IO service name, not on IO.Name as Activate and Deactivate do. The
            // first activator holding a match wins, and null means no activator serves the
            // service.
            foreach (IIOReaderActivator activator in _readerActivators.Values)
            {
                foreach (IIOService activatorIOService in activator.IOServices)
                {
                    if (activatorIOService.Name == ioService.Name)
                    {
                        return activator.Server;
                    }
                }
            }

            return null;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Collection of activatable(input) IOServices used for the dynamic picture.
        /// </summary>
        public ObservableCollection<IActivatable> Activatables
        {
            get { return _activatables; }
            set { _activatables = value; }
        }

        /// <summary>
        /// Marks if the Readers are empty or not.
        /// </summary>
        public bool IsEmpty
        {
            get { return _isEmpty; }
            set { _isEmpty = value; }
        }

        /// <summary>
        /// Contains all created and processed input IOServices.
        /// </summary>
        public Dictionary<string, IIOReaderActivator> ReaderActivators
        {
            get { return _readerActivators; }
        }

        /// <summary>
        /// Marks if the Collection contains control IO's or not.
        /// </summary>
        public bool ContainsControlIO
        {
            get { return _containsControlIO; }
            set { _containsControlIO = value; }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Forwards updates from the activators to the ActivatableUpdated event.
        /// </summary>
        private void Updated(object sender, ReadActivateEventArgs e)
        {
            // The handler is copied first, so an unsubscribe between the null check and the call
            // cannot lead to calling null.
            EventHandler<ReadActivateEventArgs> handler = ActivatableUpdated;
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Detaches the forwarding handler from every activator; the activators themselves stay in
        /// the dictionary.
        /// </summary>
        private void RemoveEventHandlers()
        {
            foreach (KeyValuePair<string, IIOReaderActivator> kvp in _readerActivators)
            {
                kvp.Value.Updated -= Updated;
            }
        }

        /// <summary>
        /// Incoming items are matched to known ones by IO name and CAN address together, because
        /// the same IO name can occur at different addresses. A match is replaced only when its
        /// service is activatable, which also marks the collection as holding control IOs. A
        /// non-activatable match is kept as it was. Every item in the notification is processed;
        /// items without a match are added.
        /// </summary>
        private void ActivatablesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            //The IO is to be added to the activatables
            bool flag_is_systemDependentIO = true;
            if (e.NewItems != null)
            {
                foreach (IActivatable activatable in e.NewItems)
                {
                    bool found = false;
                    for (int i = 0; i < _activatables.Count; i++)
                    {
                        //Find the same IO.
                        //Use also the address as there may be diffrent IOs for the same SP accros diffrent address.
                        if (_activatables[i].IOService.IO.Name == activatable.IOService.IO.Name &&
                            _activatables[i].CANaddress == activatable.CANaddress)
                        {
                            //Handle system dependent IO
                            if (activatable.IOService.IsActivatable == flag_is_systemDependentIO)
                            {
                                _activatables[i] = activatable;
                                _containsControlIO = true;
                            }

                            found = true;
                            break;
                        }
                    }

                    //Not found, so add it to the known IO's
                    if (!found)
                    {
                        _activatables.Add(activatable);
                    }
                }
            }

        }

        /// <summary>
        /// This function notifies the guide if the activation of output IO's is allowed.
        /// </summary>
        private void ActivationConditionChanged(object sender, ConditionStateChangedEventArgs e)
        {
            TraceSources.Guide.TraceEvent(TraceEventType.Verbose, 1, "Activation forbidden notified [State: {0} | OK: {1}]", e.State, e.IsOK);

            // A true State and a failed condition read both count as activation being forbidden.
            // Either one cancels the guide, but only while it is running.
            if (e.State || e.IsOK == false)
            {
                GuidedMethodModelWrapper gM = Model;
                if (gM.IsGuideRunning)
                {
                    gM.ConditionCancelAffect(false);
                }
            }

        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Calls the protected Dispose method.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }


        protected virtual void Dispose(bool disposing)
        {
            // Dispose(false) releases nothing.
            if (disposing)
            {
                try
                {
                    this.Cleanup();
                }
                finally
                {
                    // Done in finally so the listener is disposed even when Cleanup throws.
                    IDisposable listener = _ioActivationConditionListener as IDisposable;
                    if (listener != null)
                    {
                        listener.Dispose();
                    }
                }
            }

        }

        #endregion

    }
}
