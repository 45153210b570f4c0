namespace Ixrano.Sdp.ECU.User
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Collections;
    using System.Windows;

    using Ixrano.Sdp.EventBroker;
    using Ixrano.Sdp.Ecu.Facade;
    using Ixrano.Sdp.Measurement;

    /// <summary>
    /// This class performs reading of IOServices.
    /// </summary>
    public partial class IOReader : ServerRequestListener, IIOReader
    {
        #region Events

        /// <summary>
        /// Read request event.
        /// </summary>
        public virtual event EventHandler<ReadRequestEventArgs> ReadRequestPerformed;

        #endregion Events

        #region Member variables

        /// <summary>
        /// InfoFormatInfo object to use when generating "Info" property of Measurement created by IOReader - ".".
        /// </summary>
        private System.Globalization.NumberFormatInfo _numberFormatInfo;

        /// <summary>
        /// ProductServer.
        /// </summary>
        unsafe private ecu.ent.Server* _server;

        /// <summary>
        /// Server. 
        /// </summary>
        private IServer _managedServer;

        /// <summary>
        /// IOServices.
        /// </summary>
        private Dictionary<string, IIOService> _ioServices;

        /// <summary>
        /// isReading.
        /// </summary>
        private bool _isReading;

        /// <summary>
        /// DIO activable state.
        /// </summary>
        private bool _hasActivatables;

        /// <summary>
        /// Measurement factory.
        /// </summary>
        private IMeasurementFactory _measurementFactory;

        /// <summary>
        /// Mutex.
        /// </summary>
        private Mutex _mutex;

        #endregion Member variables
  
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IOReader"/> class.
        /// </summary>
        public unsafe IOReader(IServer server)
        {
            try
            {
                // Each constructor builds the whole state inside one try, so a failure releases
                // the base resources before the exception is rethrown.
                this._ioServices = new Dictionary<string, IIOService>();
                this._isReading = false;

                this._numberFormatInfo = new System.Globalization.NumberFormatInfo();
                // The decimal separator is fixed to "." whatever the current culture, so the text
                // built for measurements does not change with the user's locale.
                this._numberFormatInfo.NumberDecimalSeparator = ".";
                // The native server pointer is taken from the managed server, and SdpServer later
                // resolves through it. A null server throws here, which releases the base and
                // rethrows.
                this._server = (ecu.ent.Server*)server.NativePtr.ToPointer();
                this._mutex = new Mutex();
                this._managedServer = server;
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IOReader"/> class.
        /// </summary>
        public unsafe IOReader()
        {
            // With no server, both server fields stay null, so SdpServer, StartReading and
            // StopReading on a non-empty list depend on a server being supplied later through
            // Restart.
            this._server = null;
            this._managedServer = null;
            try
            {
                this._ioServices = new Dictionary<string, IIOService>();
                this._isReading = false;

                this._numberFormatInfo = new System.Globalization.NumberFormatInfo();
                this._numberFormatInfo.NumberDecimalSeparator = ".";
                this._mutex = new Mutex();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }


        #endregion Constructors and Destructors

        #region Interface methods and properties

        /// <summary>
        /// Adds a read request.
        /// </summary>
        /// <param name="s">IIOService.</param>
        /// <param name="CANaddress">CANaddress to be used for ioService scripts.</param>
        public virtual void Add(IIOService s, string CANaddress)
        {
            if (null == s)
            {
                throw new ArgumentNullException("IIOService");
            }

            // The list cannot change while reading, because StartReading and StopReading walk the
            // same dictionary and a change would leave a begun read without its matching end.
            if (this.IsReading)
            {
                string m = "Unable to add IOService while reading.";
                throw new Exception(m);
            }

            // Is it a plain read request, i.e. add it if it's not there already?
            if ((s.IOCommandID == "readPin") ||
                (s.IOCommandID == "readValue") ||
                (s.IOCommandID == "readCANParameter"))
            {
                // Plain reads are keyed by IO name and the first one added wins. A second service
                // for the same IO is ignored, not replaced.
                if (!this._ioServices.ContainsKey(s.IO.Name))
                {
                    this.AddRequest(s.IOCommandID, s, CANaddress);
                }
            }

            // Is it a controllable DIO, i.e. do we have to start an activation for it?
            else if (s.IOCommandID == "controlPin")
            {
                // Remove it first if it already exists.
                if (this._ioServices.ContainsKey(s.IO.Name))
                {
                    // Control and write commands replace any existing entry for the same IO. The
                    // new service is then registered under the matching read command, so its value
                    // keeps being read.
                    this.Remove(s.IO.Name);
                }

                // Only controlPin raises the activatable flag by itself. The other control kinds
                // raise it in AddRequest through IsActivatable.
                this.AddRequest("readPin", s, CANaddress);
                this._hasActivatables = true;
            }

            // Is it a controllable DCV, i.e. do we have to start an activation for it?
            else if (s.IOCommandID == "controlCANParameter")
            {
                // Remove it first if it already exists.
                if (this._ioServices.ContainsKey(s.IO.Name))
                {
                    this.Remove(s.IO.Name);
                }

                this.AddRequest("readCANParameter", s, CANaddress);
            }

            // Is it a continous DCV, i.e. we have to client read it?
            else if (s.IOCommandID == "writeValue")
            {
                // Remove it first if it already exists.
                if (this._ioServices.ContainsKey(s.IO.Name))
                {
                    this.Remove(s.IO.Name);
                }

                this.AddRequest("readValue", s, CANaddress);
            }
        }

        /// <summary>
        /// Add a collection of io names.
        /// </summary>
        /// <param name="ioServiceNames">Collection of Ios names.</param>
        public virtual void Add(ICollection<string> ioServiceNames)
        {
            foreach (string ioServiceName in ioServiceNames)
            {
                // Each name is passed with an empty CAN address.
                this.Add(ioServiceName, "");
            }
        }

        /// <summary>
        /// Starts reading.
        /// </summary>
        public virtual void StartReading()
        {

            // Each registered IO gets its own begin-read with the same callback. The flag is set
            // only after every call returns, so if one throws the reader stays marked as not
            // reading.
            foreach (KeyValuePair<string, IIOService> entry in this._ioServices)
            {
                SdpServer.IOHandling.BeginReadIO(entry.Value.IO.Name, this.IoCallback);
            }

            this._isReading = true;
        }

        /// <summary>
        /// Stops reading.
        /// </summary>
        public virtual void StopReading()
        {
            // The flag is cleared before the end-read calls, so Add is accepted again even if one
            // of those calls throws.
            this._isReading = false;

            foreach (KeyValuePair<string, IIOService> entry in this._ioServices)
            {
                SdpServer.IOHandling.EndReadIO(entry.Value.IO.Name, this.IoCallback);
            }
        }

        /// <summary>
        /// Get a list of all read IOServices.
        /// </summary>
        public virtual ICollection<IIOService> IOServices
        {
            get
            {
                // This is the live value collection of the dictionary, not a copy, so it changes
                // as services are added or removed.
                return this._ioServices.Values;
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsReading indicating if reading is on or off.
        /// </summary>
        public virtual bool IsReading
        {
            get
            {
                return this._isReading;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether HasActivatables indicating if we have activatable I/Os (DIO).
        /// </summary>
        public virtual bool HasActivatables
        {
            get
            {
                return this._hasActivatables;
            }
            set
            {
                this._hasActivatables = value;
            }
        }

        /// <summary>
        /// Gets the Server associated with this resource.
        /// </summary>
        public virtual IServer Server
        {
            get
            {
                return this._managedServer;
            }
        }

        /// <summary>
        /// Gets the ISdpServer associated with the _server member.
        /// </summary>
        unsafe public virtual Ixrano.Sdp.Ecu.Facade.ISdpServer SdpServer
        {
            get
            {
                // The server is resolved again on every access from the native pointer. It must
                // not be null when reading starts or stops.
                return Module1.GetEnterpriseServer((ecu.ent.ServerBase*)this._server).SdpServer;
            }
        }

        /// <summary>
        /// Restarts the IOReader.
        /// </summary>
        /// <param name="server">Running server.</param>
        public void Restart(IServer server)
        {

            this.Reset(server);
        }

        #endregion Interface methods and properties

        #region Inheritance methods and properties

        /// <summary>
        /// Gets the ProductServer this object refers to.
        /// </summary>
        protected unsafe ecu.ent.Server* NativeServer
        {
            get
            {
                return this._server;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:ReadRequestPerformed"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnReadRequestPerformed(ReadRequestEventArgs e)
        {
        }

        /// <summary>
        /// Adds a read request.
        /// </summary>
        /// <param name="requestName">readPin, readValue, readCANParameter.</param>
        /// <param name="ioService">IOService.</param>
        /// <param name="CANaddress">CANaddress to be used for ioService scripts.</param>
        protected virtual void AddRequest(string requestName, IIOService ioService, string CANaddress)
        {
            // Only the IO name is used as the key. The request name and CAN address are taken but
            // do not affect what is stored.
            if (!this._ioServices.ContainsKey(ioService.IO.Name))
            {
                this._ioServices[ioService.IO.Name] = ioService;
                if (ioService.IsActivatable)
                {
                    this._hasActivatables = true;
                }
            }
        }

        /// <summary>
        /// Raises ReadRequestPerformed event.
        /// </summary>
        /// <param name="e">ReadRequest Event arguments.</param>
        protected virtual void RaiseReadRequestPerformed(ReadRequestEventArgs e)
        {
            // The virtual hook runs before external subscribers, so a derived class has updated
            // its own state by the time they are notified.
            this.OnReadRequestPerformed(e);
 
            if (null != ReadRequestPerformed)
            {
                ReadRequestPerformed(this, e);
            }
        }

        /// <summary>
        /// Removes the ioService with the specified name.
        /// </summary>
        /// <param name="ioName">Name of IO.</param>
        protected virtual void Remove(string ioName)
        {
            this._ioServices.Remove(ioName);
        }

        /// <summary>
        /// Disposes of all disposable child resources managed by this object and also releases any unmanaged
        /// resources managed by this object.
        /// </summary>
        /// <param name="disposing">Indicates whether managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Both disposal paths stop reading before the base releases its resources.
                    // They end the begin-read calls made in StartReading.
                    this.NaturalDispose();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                try
                {
                    this.FinalizeDispose();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        #endregion Inheritance methods and properties

        #region Auxilliary methods and properties

        /// <summary>
        /// Determine if the entity already exists in the Server.
        /// </summary>
        /// <param name="io">(DiagnosticRoutine, InformationRoutine or IO).</param>
        /// <param name="readRequestType">readPin, readValue or readServerParameter.</param>
        /// <returns>value indicating of the specfic entity already exists (true) in ECU or not (false).</returns>
        private bool Exist(string io, string readRequestType)
        {
            // Existence is always reported as true.
            bool exist = true;

            return exist;
        }

        /// <summary>
        /// Stops reading when the object is disposed.
        /// </summary>
        private void NaturalDispose()
        {
            if (this._isReading)
            {
                this.StopReading();
            }
        }

        /// <summary>
        /// Stops reading when the object is finalized.
        /// </summary>
        private void FinalizeDispose()
        {
            if (this._isReading)
            {
                this.StopReading();
            }
        }

        #endregion Auxilliary methods and properties
    }
}
