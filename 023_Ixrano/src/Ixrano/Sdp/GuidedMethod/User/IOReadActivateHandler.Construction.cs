using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.User
{
    public partial class IOReadActivateHandler
    {
        /// <summary>
        /// Listens to the global IO activation condition, which cancels the guide when activation
        /// becomes forbidden, and takes an activator per server for the IOs the model's current
        /// step reads and activates; empty when it has none.
        /// </summary>
        public unsafe IOReadActivateHandler(GuidedMethodModelWrapper model)
        {
            _model = model;
            _readerActivators = new Dictionary<string, IIOReaderActivator>();
            _activatables = new ObservableCollection<IActivatable>();
            _isEmpty = true;
            RegisterIOActivationConditionListener();
            if (model.CurrentStep == null)
            {
                return;
            }
            IECUFactory factory = NativeInterface.GetECUFactory();
            foreach (ServerContent server in ServerContent.Read(Module1.StepContent_GetServerContent(model.CurrentStep)))
            {
                if (server.IOServices.Count == 0)
                {
                    continue;
                }
                IIOReaderActivator activator = factory.CreateIOReaderActivator(server.Server);
                Add(server.CanAddress, activator);
                server.IOServices.ForEach(s => activator.Add(s, server.CanAddress));
                activator.StartReading();
            }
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
