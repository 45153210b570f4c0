using System;
using System.Collections.Generic;
using System.Linq;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.Ecu.Resource;
using IIO = Ixrano.Sdp.Ecu.Facade.Resource.IIO;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    /// <summary>
    /// A specific implementation of ISdpServer
    /// </summary>
    internal class SdpServer : IDisposable, ISdpServer
    {
        /// <summary>
        /// To detect redundant calls
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// Reference to the instance of the worker object
        /// </summary>
        private ServerWorker _serverWorker = null;
        /// <summary>
        /// Access to the underlying SCM-layer
        /// </summary>
        internal IcsCommonEcu IcsCommonEcu { get; private set; }
        /// <summary>
        /// Returns the name of ISdpServer
        /// </summary>
        public string ServerName
        {
            get { return Resource.Name; }
        }
        /// <summary>
        /// Returns the name of the Ecu (different from Server name (4G))
        /// </summary>
        public string EcuName
        {
            get { return IcsCommonEcu.EcuName; }
        }
        /// <summary>
        /// Returns the family name of the Ecu (from FMG resource) or a default with FamilyName = EcuName
        /// </summary>
        public string FamilyName
        {
            get { return IcsCommonEcu.FamilyName; }
        }
        /// <summary>
        /// Resets the Ecu
        /// </summary>
        /// <param name="resetType">The type of reset requested</param>
        /// <returns>The worker id</returns>
        public long ResetEcu(ResetTypes resetType)
        {
            // The named reset types map to their text forms. Any other value throws, so -1 is
            // never returned from this method.
            long jobId = -1;
            switch (resetType)
            {
                case ResetTypes.PowerOn:
                    jobId = IcsCommonEcu.ResetEcu("powerOn");
                    break;
                case ResetTypes.KeyOn:
                    jobId = IcsCommonEcu.ResetEcu("keyOn");
                    break;
                case ResetTypes.SoftwareReset:
                    jobId = IcsCommonEcu.ResetEcu("softwareReset");
                    break;
                default:
                    throw new ArgumentOutOfRangeException("resetType");

            }
            return jobId;
        }
        /// <summary>
        /// Returns the can-address
        /// Hexadecimal format for CAN, K-line or programming mode
        /// </summary>
        public string CanAddress
        {
            get { return IcsCommonEcu.CanAddress; }
        }
        /// <summary>
        /// Indicates whether the server is in boot mode or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if server is in boot mode, otherwise <c>false</c>.
        /// </value>
        /// <remarks>
        /// Based on scom's server modes defined in acks.h
        /// Compared to ISdpServer.ServerMode_t in Ecu.Facade	-	#define AS_NORMAL            0                 /* Server Normal mode      */
        ///                                                         - #define AS_1986              1                 /* Server Boot mode        */
        ///                                                         _ #define AS_AUTO              2                 /* Server Auto mode        */
        /// </remarks>
        public bool IsInBoot
        {
            get
            {
                // Only mode 1 counts as boot. Per the remarks, normal (0) and auto (2) both read
                // as not in boot.
                int ServerMode = 2;
                IcsCommonEcu.GetServerExecutingMode(out ServerMode);
                return ServerMode == 1;
            }
        }

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="icsCommonEcu">The ics common ecu.</param>        
        public SdpServer(IcsCommonEcu icsCommonEcu)
        {
            // The cast requires the SCM object to be an IcsDefaultEcu. Any other implementation
            // throws here, before any property is set.
            IcsEcuId id;
            ((IcsDefaultEcu)icsCommonEcu).GetIdentification(out id);
            Identification = new Identification(id);
            // This assignment must come before the resource lookup, which reads CanAddress through
            // this property.
            IcsCommonEcu = icsCommonEcu;
            // The lookup uses the spare part number, so Identification has to be built first.
            // ServerName then depends on this resource, and because the setter is public,
            // replacing it changes ServerName too.
            this.Resource = Ecu.Resource.Manager.Instance.GetServer(Identification.VehicleManSparePartNo, IcsCommonEcu.CanAddress);
        }
        
        /// <summary>
        /// Use isto dispose objects.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// For detecting redundant calls
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Repeated Dispose or Release calls do nothing after the first.
            if (!this._disposed)
            {
                 if (disposing)
                {
                    //Dispose the thread
                    if (_serverWorker != null)
                    {
                        _serverWorker.TerminateThread();
                    }
                }
                this._disposed = true;
                LogHandler.Log.WriteDeveloperLogEvent("Disposed called for ScommServer: " + IcsCommonEcu.EcuName);
            }
        }
        /// <summary>
        /// Called from native code to make server ready for deletion
        /// </summary>
        public void Release()
        {
            // Release and Dispose share the same one-time cleanup.
            Dispose();
        }
        /// <summary>
        /// Gets the io handling.
        /// </summary>
        /// <value>
        /// The io handling.
        /// </value>
        public IIOHandling IOHandling { get; private set; }
        public IPropertiesHandling PropertiesHandling { get; private set; }
        public IOperationalDataHandling OperationalDataHandling { get; private set; }
        public ISopsHandling SopsHandling { get; private set; }
        public SpecificFunctionHandling SpecificFunctionHandling { get; private set; }
        public Identification Identification { get; private set; }
        public SopsInfo SopsInfo { get; private set; }
        public PropertiesInfo PropertiesInfo { get; private set; }
        public IoInfo IoInfo { get; private set; }
        public OperationalDataInfo OperationalDataInfo { get; private set; }
        public SpecificFunctionInfo SpecificFunctionInfo { get; private set; }

        /// <summary>
        /// Returns internal ecu resource for monitoring
        /// </summary>
        public IServer Resource { get; set; }
        /// <summary>
        /// Event for WorkerReady
        /// </summary>
        public event WorkerReadyEventHandler WorkerReady;
        /// <summary>
        /// This method initializes the handlings.
        /// </summary>
        private void Initialize()
        {
            PropertiesInfo = new PropertiesInfo(this);
            PropertiesHandling = new PropertiesHandling(PropertiesInfo);

            SopsInfo = new SopsInfo(this);
            SopsHandling = new SopsHandling(SopsInfo);

            OperationalDataInfo = new OperationalDataInfo(this);
            OperationalDataHandling = new OperationalDataHandling(OperationalDataInfo);

            SpecificFunctionInfo = new SpecificFunctionInfo(this);
            SpecificFunctionHandling = new SpecificFunctionHandling(SpecificFunctionInfo);
        }
        /// <summary>
        /// Starts the server thread.
        /// </summary>
        /// <param name="ioDict">The io STD_VT dictionary.</param>
        public void StartServerThread(Dictionary<string, IIO> ioDict)
        {
            // The handlings are created before the worker starts, so the thread never sees them
            // unset. Until one of the StartServerThread overloads runs, all handling and info
            // properties are null.
            Initialize();
            // This is the only step that differs from the overload without arguments: the IO info
            // is built from the supplied dictionary.
            IoInfo = new IoInfo(this, ioDict);
            IOHandling = new IOHandling(IoInfo);
            // Each call creates a new worker and overwrites the reference. Dispose only terminates
            // the last one.
            _serverWorker = new ServerWorker();
            _serverWorker.StartServerThread(this);
        }
        /// <summary>
        /// Starts the server thread.
        /// </summary>
        public void StartServerThread()
        {
            Initialize();
            IoInfo = new IoInfo(this);
            IOHandling = new IOHandling(IoInfo);
            _serverWorker = new ServerWorker();
            _serverWorker.StartServerThread(this);
        }
        /// <summary>
        /// Resumes the thread.
        /// </summary>
        public void ResumeThread()
        {
            // This must only be called after StartServerThread, since the worker is null until
            // then.
            _serverWorker.ResumeThread();
        }
        /// <summary>
        /// Suspends the thread.
        /// </summary>
        public void SuspendThread()
        {
            // This must only be called after StartServerThread, since the worker is null until
            // then.
            _serverWorker.SuspendThread();
        }

        /// <summary>
        /// Gets or sets a value indicating whether this ECU adapted with different spare part no.
        /// </summary>
        /// <value>
        /// <c>true</c> if [ecu adapted with different spare part number]; otherwise, <c>false</c>.
        /// </value>
        public bool NotSparePartAdapted { get; set; }

        public override string ToString()
        {
            // The address is prefixed with 0x because CanAddress is returned in hexadecimal
            // format.
            return string.Format("Server: {0} 0x{1}", IcsCommonEcu.EcuName, CanAddress);
        }

        public void OnWorkerReady(EventArgs e)
        {
            // With no subscribers, the ready notification is dropped.
            if (WorkerReady != null)
            {
                WorkerReady(this, e);
            }
        }
    }
}
