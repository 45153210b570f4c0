using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.User
{
    public unsafe partial class StepPicture
    {
        /// <summary>
        /// Takes the picture of the model's current step and, from the servers the picture uses,
        /// its specific services, a reader (or, where an IO can be activated, an activator) per
        /// server and the specific service reader activator, which start reading.
        /// </summary>
        private void Initialize()
        {
            _imageName = Module1.StepContent_GetText(_model.CurrentStep, Module1.StepText.Picture);
            GuidedMethods.Entities.StepPicture* picture = Module1.GetStepPicture(_model.CurrentStep);
            if (picture == null)
            {
                return;
            }
            IECUFactory factory = NativeInterface.GetECUFactory();
            foreach (ServerContent server in ServerContent.Read(Module1.StepPicture_GetServerContent(picture)))
            {
                foreach (ISpecificService service in server.SpecificServices)
                {
                    if (!string.IsNullOrEmpty(service.IOName))
                    {
                        _services[service.IOName] = service;
                    }
                }
                if (server.SpecificServices.Count > 0 && _specificServiceReaderActivator == null)
                {
                    _specificServiceReaderActivator = factory.CreateSpecificServiceReaderActivator(server.Server);
                    server.SpecificServices.ForEach(_specificServiceReaderActivator.Add);
                    _specificServiceReaderActivator.StartReading();
                }
                if (server.HasActivatables)
                {
                    IIOReaderActivator activator = factory.CreateIOReaderActivator(server.Server);
                    // Registered first: ActivatablesChanged looks the activator up by CAN address.
                    _activators[server.CanAddress] = activator;
                    activator.Updated += OnActivateRequestPerformed;
                    activator.Activatables.CollectionChanged += ActivatablesChanged;
                    server.IOServices.ForEach(s => activator.Add(s, server.CanAddress));
                    activator.StartReading();
                }
                else if (server.IOServices.Count > 0)
                {
                    IIOReader reader = factory.CreateIOReader(server.Server);
                    _ioReaders[server.CanAddress] = reader;
                    reader.ReadRequestPerformed += OnReadRequestPerformed;
                    server.IOServices.ForEach(s => reader.Add(s, server.CanAddress));
                    reader.StartReading();
                }
            }
        }
    }
}
