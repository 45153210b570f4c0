/*
 * Fills the picture of the current step in two passes over one server list. First, each service
 * reference becomes an item bound to the first IO service of that name on any server. Then each
 * server that has IO services gets an activator or a plain reader, keyed by CAN address, which
 * starts reading at once.
 */
using System.Collections.Generic;
using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.User
{
    public unsafe partial class DynamicPicture
    {
        /// <summary>
        /// Takes the dynamic picture of the model's current step: an item per placed IO, at its
        /// position, and from the servers the picture uses their specific services and a reader
        /// (or, where an IO can be activated, an activator) per server, which start reading.
        /// </summary>
        private void Initialize()
        {
            // The image name is set before the null check, so it is kept even for a step without a
            // picture.
            _imageName = Module1.StepContent_GetText(_model.CurrentStep, Module1.StepText.DynamicPicture);
            GuidedMethods.Entities.DynamicPicture* picture = Module1.GetDynamicPicture(_model.CurrentStep);
            if (picture == null)
            {
                return;
            }
            List<ServerContent> servers = ServerContent.Read(Module1.DynamicPicture_GetServerContent(picture));
            for (int i = 0; i < Module1.DynamicPicture_GetServiceRefCount(picture); i++)
            {
                GuidedMethods.Entities.DynamicServiceRef* serviceRef = Module1.DynamicPicture_GetServiceRef(picture, i);
                string ioName = Module1.ToManagedString(Module1.GetServiceRefBody(serviceRef));
                IIOService ioService = null;
                foreach (ServerContent server in servers)
                {
                    // The ?? keeps the first match: once one server serves the name, later servers
                    // are not searched, so a name served by two servers binds to the earlier one.
                    ioService = ioService ?? server.IOServices.Find(s => s.Name == ioName);
                }
                if (ioService == null)
                {
                    continue;
                }
                DynamicPictureItem item = new DynamicPictureItem();
                item.IOService = ioService;
                item.NamePresentation = Module1.ReadWideStdString(Module1.GetServiceRefTrailer(serviceRef));
                GuidedMethods.Entities.IOPosition* position = Module1.GetServiceRefPosition(serviceRef);
                // Without a position the item keeps its default coordinates.
                if (position != null)
                {
                    item.XCoordinate = Module1.GetIoPositionX(position);
                    item.YCoordinate = Module1.GetIoPositionY(position);
                }
                _items.Add(item);
            }
            IECUFactory factory = NativeInterface.GetECUFactory();
            foreach (ServerContent server in servers)
            {
                foreach (ISpecificService service in server.SpecificServices)
                {
                    if (!string.IsNullOrEmpty(service.IOName))
                    {
                        // Keyed by IO name, so a later service with the same name replaces an
                        // earlier one; services without an IO name are not indexed.
                        _services[service.IOName] = service;
                    }
                }
                // An activator reads and activates all IOs of the server, so a server with even
                // one activatable IO gets no separate reader.
                if (server.HasActivatables)
                {
                    IIOReaderActivator activator = factory.CreateIOReaderActivator(server.Server);
                    _activators[server.CanAddress] = activator;
                    // With several activating servers, this field holds the last activator
                    // created.
                    _ioReaderActivator = activator;
                    activator.Updated += OnActivateRequestPerformed;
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
