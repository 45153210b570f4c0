using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.User
{
    public partial class IOReadActivateHandler
    {
        /// <summary>
        /// Starts empty and listens to the global IO activation condition, which cancels the guide
        /// when activation becomes forbidden.
        /// </summary>
        public IOReadActivateHandler(GuidedMethodModelWrapper model)
        {
            _model = model;
            _readerActivators = new Dictionary<string, IIOReaderActivator>();
            _activatables = new ObservableCollection<IActivatable>();
            _isEmpty = true;
            RegisterIOActivationConditionListener();
        }

        /// <summary>
        /// Adds the activator of one server; its activatables join the collection.
        /// </summary>
        public void Add(string canAddress, IIOReaderActivator activator)
        {
            _readerActivators[canAddress] = activator;
            activator.Updated += Updated;
            activator.Activatables.CollectionChanged += ActivatablesChanged;
            _isEmpty = false;
        }

        /// <summary>
        /// Stops reading, switches off what was activated and stops listening.
        /// </summary>
        private void Cleanup()
        {
            foreach (IIOReaderActivator activator in _readerActivators.Values)
            {
                activator.StopReading();
                activator.Activatables.CollectionChanged -= ActivatablesChanged;
                activator.ResetAllPins();
            }
            RemoveEventHandlers();
            UnRegisterIOActivationConditionListener();
        }
    }
}
