// Stands for the native CommunicationHandler (ch::, C++ half of part 008, not in the commit): the
// global communication synchronizer that stops and restarts ECU communication, the register of
// synchronizable threads, and the native proxy that holds a managed ISyncronizable (a gcroot).
// It keeps its own state; there is no ECU traffic behind it. Stopping suspends every registered
// synchronizable and restarting resumes them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ch
{
    internal struct ICommunication
    {
        private int _stopped;

        /// <summary>Stops communication, suspending the synchronizables; false when it was stopped already.</summary>
        public bool StopCommunication(bool isPending)
        {
            bool wasRunning = _stopped == 0;
            _stopped = 1;
            if (wasRunning)
                CommunicationHandlerFactory.ForEachSyncronizable(s => s.SuspendThread());
            return wasRunning;
        }

        /// <summary>Restarts communication, resuming the synchronizables; false when it was running already.</summary>
        public bool RestartCommunication()
        {
            bool wasStopped = _stopped != 0;
            _stopped = 0;
            if (wasStopped)
                CommunicationHandlerFactory.ForEachSyncronizable(s => s.ResumeThread());
            return wasStopped;
        }
    }

    internal unsafe struct ISyncronizable
    {
        private IntPtr _managed;

        public static ISyncronizable* Create(object managed)
        {
            ISyncronizable* proxy = (ISyncronizable*)Marshal.AllocHGlobal(sizeof(ISyncronizable));
            proxy->_managed = GCHandle.ToIntPtr(GCHandle.Alloc(managed));
            return proxy;
        }

        public static void Delete(ISyncronizable* proxy)
        {
            GCHandle.FromIntPtr(proxy->_managed).Free();
            Marshal.FreeHGlobal((IntPtr)proxy);
        }

        public Ixrano.Sdp.CommunicationHandlerWrapper.ISyncronizable Managed
        {
            get { return (Ixrano.Sdp.CommunicationHandlerWrapper.ISyncronizable)GCHandle.FromIntPtr(_managed).Target; }
        }
    }

    internal unsafe struct CommunicationHandlerFactory
    {
        private static CommunicationHandlerFactory* _instance;

        private static readonly Dictionary<string, IntPtr> _syncronizables = new Dictionary<string, IntPtr>();

        private ICommunication _globalSyncronizer;

        public static CommunicationHandlerFactory* GetInstance()
        {
            if (_instance == null)
            {
                _instance = (CommunicationHandlerFactory*)Marshal.AllocHGlobal(sizeof(CommunicationHandlerFactory));
                *_instance = default(CommunicationHandlerFactory);
            }
            return _instance;
        }

        public ICommunication* GetGlobalCommunicationSyncronizer()
        {
            return &_instance->_globalSyncronizer;
        }

        public void RegisterAsSyncronizable(char* name, ISyncronizable* syncronizable)
        {
            lock (_syncronizables)
                _syncronizables[new string(name)] = (IntPtr)syncronizable;
        }

        /// <summary>Calls each registered synchronizable, outside the register's lock.</summary>
        public static void ForEachSyncronizable(Action<Ixrano.Sdp.CommunicationHandlerWrapper.ISyncronizable> call)
        {
            List<IntPtr> proxies;
            lock (_syncronizables)
                proxies = new List<IntPtr>(_syncronizables.Values);
            foreach (IntPtr proxy in proxies)
                call(((ISyncronizable*)proxy)->Managed);
        }

        public void UnregisterAsSyncronizable(char* name)
        {
            lock (_syncronizables)
                _syncronizables.Remove(new string(name));
        }
    }
}
