using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.User
{
    public partial class SpecificServiceHandler
    {
        /// <summary>
        /// Takes the specific services of the servers the model's current step uses, with a reader
        /// activator per server, which starts reading. The handler is empty when there are none.
        /// </summary>
        private unsafe void Initialize()
        {
            if (_model.CurrentStep != null)
            {
                IECUFactory factory = NativeInterface.GetECUFactory();
                foreach (ServerContent server in ServerContent.Read(Module1.StepContent_GetServerContent(_model.CurrentStep)))
                {
                    if (server.SpecificServices.Count == 0)
                    {
                        continue;
                    }
                    ISpecificServiceReaderActivator activator = factory.CreateSpecificServiceReaderActivator(server.Server);
                    server.SpecificServices.ForEach(activator.Add);
                    _specificServices.AddRange(server.SpecificServices);
                    _readerActivators[server.CanAddress] = activator;
                    activator.StartReading();
                }
            }
            IsEmpty = _specificServices.Count == 0;
        }
    }
}
