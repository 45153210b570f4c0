/*
 * Holds the hardware-side helpers for SCOMM in a lazily created, lock-guarded singleton. It keeps
 * an HwHandler built from the IcsHardware that the product handler assigns, plus a firmware
 * installer, a connection checker and a static VCI supervisor. Construction takes the global
 * communication synchronizer and subscribes to the job start and end events, which set the
 * supervisor's IsSdp3InJob flag. Dispose undoes this in order and sets the singleton to null, so a
 * later Instance access builds a new manager.
 */
using System;

using Ixrano.Sdp.CommunicationHandlerWrapper;

using Ixrano.Sdp.Scomm.Hardware.Enterprise.VCISupervision;
using Ixrano.Sdp.Scomm.Hardware.Facade;
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils;
using Ixrano.Sdp.EventBroker;
using LogClass = Ixrano.Sdp.LogHandler.Log;

namespace Ixrano.Sdp.Scomm.Hardware.Enterprise
{
    public sealed class HwManager : IBSHardware, IDisposable
    {
        private const String Filename = "HwManager";
        private Boolean _disposed;
        private HwHandler _hwHandler;
        /// <summary>
        /// This field is static and is not cleared by Dispose, so a recreated HwManager reuses the
        /// same supervisor.
        /// </summary>
        private static VCISupervisor _vciSupervisor;
        internal static Int32 VCISupervisorThreadId; 
         
        public static IBSHardware Instance
        {
            get
            {
                // The lock ensures that concurrent first calls create only one manager until
                // Dispose clears _instance.
                lock (LockObject)
                    return _instance ?? (_instance = new HwManager());
            }
        }

        /// <summary>
        /// Returns the same lazily created object as Instance, typed as HwManager for callers
        /// inside the assembly.
        /// </summary>
        internal static HwManager InternalInstance
        {
            get
            {
                lock (LockObject)
                    return _instance ?? (_instance = new HwManager());
            }
        }

        private readonly VCIFirmwareInstaller _firmwareInstaller = new VCIFirmwareInstaller();
        private readonly VCIConnectionChecker _vciConnectionChecker = new VCIConnectionChecker();

        private HwManager()
        {
            LogClass.WriteDeveloperLogEvent("HwManager constructor called.");
            OldCommunicationManager = CommunicationHandlerFactory.Instance.GetGlobalCommunicationSyncronizer();
            SuscribeForExternalEvents();
        }

        /// <summary>
        /// Release resources used and perform cleanup
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Release resources used and perform cleanup
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(Boolean disposing)
        {
            if (_disposed == false)
            {
                if (disposing)
                {
                    UnsuscribeForExternalEvents();
                    GetVCISupervisor().StopVCISupervision();

                    LogClass.WriteDeveloperLogEvent("Disconnecting all connected network VCI:s...", Filename);
                    // This call goes through Instance while _instance still refers to this object,
                    // so it reaches this manager's handler. It must come before _instance is set
                    // to null, because otherwise a new manager without IcsHardware would be built.
                    Instance.GetVCIConnectWirelessHandler().DisconnectNetworkVcis();
                    LogClass.WriteDeveloperLogEvent("Done.", Filename);

                    IcsHardware.Dispose();

                    _hwHandler.Dispose();
                    _hwHandler = null;
                    _instance = null;
                }

                _disposed = true;
            }
        }

        public IcsHardware IcsHardware
        {
            // Anyone may assign the hardware, but only code inside the assembly can read it back.
            internal get; set;
        }

        public IScommMgr ScommMgr
        {
            internal get;
            set; 
        }

        internal ICommunication OldCommunicationManager
        {
            get;
            set;
        }

        public IProductIdentifier ProductIdentifier
        {
            internal get;
            set;
        }

        public IUSBKeyHandler GetUSBKeyHandler()
        {
            return GetHwHandler();
        }

        public IVCIHandler GetVCIHandler()
        {
            return GetHwHandler();
        }

        public IVCIConnectWirelessHandler GetVCIConnectWirelessHandler()
        {
            return GetHwHandler().GetWirelessHandler;
        }

        public IVCIConfigWirelessHandler GetVCIConfigHandler()
        {
            return GetHwHandler();
        }

        public IVCIFirmwareInstaller GetVCIFirmwareInstaller()
        {
            return _firmwareInstaller;
        }

        public IVCIConnectionChecker GetVCIConnectionChecker()
        {
            return _vciConnectionChecker;
        }

        /// <summary>
        /// Creates the supervisor on first use without locking and records its UID in
        /// VCISupervisorThreadId.
        /// </summary>
        public IVCISupervisor GetVCISupervisor()
        {
            if (_vciSupervisor == null)
            {
                _vciSupervisor = new VCISupervisor();
                VCISupervisorThreadId = _vciSupervisor.UID;
            }
            return _vciSupervisor;
        }

        internal static readonly HwInfo HwInfo = new HwInfo();

        /// <summary>
        /// The handler is created once and cached, so assigning a different IcsHardware later does
        /// not affect it until the manager is disposed.
        /// </summary>
        private HwHandler GetHwHandler()
        {
            if (_hwHandler == null)
            {
                if (IcsHardware == null)
                    throw new ApplicationException("'SetIcsHardware' must be called before getting a hw handler.");

                _hwHandler = new HwHandler(IcsHardware);
            }
            return _hwHandler;
        }

        private static HwManager _instance = null;
        private static readonly Object LockObject = new Object();

        private static void SuscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<String>>("Job.JobTypeStarted").Activated += JobIsStarted;
            EventManager.Event<EventArgs>("Job.JobTypeEnded").Activated += JobHasEnded;
        }

        private static void UnsuscribeForExternalEvents() {
            EventManager.Event<GenericEventArgs<String>>("Job.JobTypeStarted").Activated -= JobIsStarted;
            EventManager.Event<EventArgs>("Job.JobTypeEnded").Activated -= JobHasEnded;
        }

        /// <summary>
        /// Sets the flag on the static supervisor that GetVCISupervisor creates; JobHasEnded clears
        /// it again.
        /// </summary>
        private static void JobIsStarted(Object sender, GenericEventArgs<String> e)
        {
            _vciSupervisor.IsSdp3InJob = true;
        }

        private static void JobHasEnded(Object sender, EventArgs e)
        {
            _vciSupervisor.IsSdp3InJob = false;
        }
    }
}
