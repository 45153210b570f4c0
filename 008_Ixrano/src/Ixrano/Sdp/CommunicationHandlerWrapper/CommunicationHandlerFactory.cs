/*
 * Wraps a native communication handler factory in a lazily created singleton that hands out
 * managed wrappers around its global synchronizer and registers managed objects under string
 * names. To register an object, the factory creates a native proxy for it and passes that proxy,
 * with a temporary wide-character copy of the name, to the native factory. The proxy pointer is
 * then recorded in a dictionary keyed by name. Unregistering undoes these steps in reverse and
 * deletes the proxy. Registering a name that is already taken first replaces the earlier
 * registration.
 */
using System;
using System.Collections.Generic;
using ch;

namespace Ixrano.Sdp.CommunicationHandlerWrapper
{
    public class CommunicationHandlerFactory
    {
        private static CommunicationHandlerFactory _communicationHandlerFactory;

        private static unsafe ch.CommunicationHandlerFactory* _nativeCommunicationHandlerFactory;

        /// <summary>
        /// Maps each registered name to its native proxy pointer; the entry keeps the proxy alive
        /// until UnregisterAsSyncronizable deletes it.
        /// </summary>
        private static Dictionary<string, IntPtr> _communicationHandlerDic;

        public static CommunicationHandlerFactory Instance
        {
            get
            {
                // The instance is created on first access; its constructor also fills the static
                // native pointer and dictionary.
                if (_communicationHandlerFactory == null)
                {
                    _communicationHandlerFactory = new CommunicationHandlerFactory();
                }

                return _communicationHandlerFactory;
            }
        }

        private unsafe CommunicationHandlerFactory()
        {
            _nativeCommunicationHandlerFactory = ch.CommunicationHandlerFactory.GetInstance();
            _communicationHandlerDic = new Dictionary<string, IntPtr>();
        }

        public unsafe ICommunication GetGlobalCommunicationSyncronizer()
        {
            // Each call wraps the native pointer in a new wrapper object.
            return new CommunicationWrapper(_nativeCommunicationHandlerFactory->GetGlobalCommunicationSyncronizer());
        }

        /// <summary>
        /// The native handler calls the object through a proxy that this factory keeps under the
        /// name until it is unregistered.
        /// </summary>
        public unsafe void RegisterAsSyncronizable(string name, ISyncronizable syncronizable)
        {
            // Removes and deletes any proxy already held under this name, so a name never maps to
            // two proxies.
            UnregisterAsSyncronizable(name);
            ch.ISyncronizable* proxy = ch.ISyncronizable.Create(syncronizable);
            using (msclr.interop.marshal_context context = new msclr.interop.marshal_context())
            {
                char* nativeName;
                // The holder copies name into unmanaged memory and writes its address into
                // nativeName; that memory is freed when the using block ends.
                context._clean_up_list.AddLast(new msclr.interop.UnmanagedStringHolder(&nativeName, name));
                _nativeCommunicationHandlerFactory->RegisterAsSyncronizable(nativeName, proxy);
            }
            _communicationHandlerDic[name] = new IntPtr(proxy);
        }

        public unsafe void UnregisterAsSyncronizable(string name)
        {
            IntPtr proxy;
            // Names never registered are ignored.
            if (!_communicationHandlerDic.TryGetValue(name, out proxy))
            {
                return;
            }
            using (msclr.interop.marshal_context context = new msclr.interop.marshal_context())
            {
                char* nativeName;
                context._clean_up_list.AddLast(new msclr.interop.UnmanagedStringHolder(&nativeName, name));
                _nativeCommunicationHandlerFactory->UnregisterAsSyncronizable(nativeName);
            }
            _communicationHandlerDic.Remove(name);
            // The proxy is deleted only after the native factory has unregistered it and the entry
            // is removed.
            ch.ISyncronizable.Delete((ch.ISyncronizable*)proxy.ToPointer());
        }
    }
}
