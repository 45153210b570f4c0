/*
 * Turns a native server content collection into one managed entry per server, in native order.
 * Each entry holds the resolved server, its CAN address as text, and the IO and specific services
 * used on it. Step handlers use these entries to decide which readers or activators to create per
 * server.
 */
using System.Collections.Generic;
using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.User
{
    /// <summary>
    /// One server a step entity uses, with the IO services and specific services it uses on it,
    /// read from the entity's native server content.
    /// </summary>
    internal class ServerContent
    {
        public IServer Server;
        public string CanAddress;
        public readonly List<IIOService> IOServices = new List<IIOService>();
        public readonly List<ISpecificService> SpecificServices = new List<ISpecificService>();

        public bool HasActivatables
        {
            // True as soon as one IO service on the server can be activated; false for a server
            // without IO services.
            get { return IOServices.Exists(s => s.IsActivatable); }
        }

        internal static unsafe List<ServerContent> Read(GuidedMethods.Entities.ServerContentCollection* content)
        {
            List<ServerContent> servers = new List<ServerContent>();
            // A null or empty collection gives an empty list, never null, so callers can loop over
            // it directly.
            if (content == null || Module1.IsContentEmpty(content))
            {
                return servers;
            }
            for (int s = 0; s < Module1.ServerContent_GetServerCount(content); s++)
            {
                ServerContent server = new ServerContent();
                server.Server = Module1.ResolveIServer(Module1.ServerContent_GetServer(content, s));
                // The address as text is the key that handlers use for their per-server reader
                // dictionaries.
                server.CanAddress = server.Server.CanAddress.ToString();
                for (int i = 0; i < Module1.ServerContent_GetIOServiceCount(content, s); i++)
                {
                    server.IOServices.Add(Module1.ResolveIOService(Module1.ServerContent_GetIOService(content, s, i)));
                }
                for (int i = 0; i < Module1.ServerContent_GetSpecificServiceCount(content, s); i++)
                {
                    server.SpecificServices.Add(Module1.ResolveSpecificService(Module1.ServerContent_GetSpecificService(content, s, i)));
                }
                servers.Add(server);
            }
            return servers;
        }
    }
}
