namespace Ixrano.Sdp.ECU.User
{
    using System;
    using System.Globalization;
    using Ixrano.Sdp.Measurement;

    public partial class IOReader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IOReader"/> class for a native server.
        /// </summary>
        public unsafe IOReader(ecu.IServer* server)
            : this(Ixrano.Sdp.ECU.User.Server.Marshal(server))
        {
        }

        /// <summary>
        /// Adds the read request of the IO service the server has under this name.
        /// </summary>
        public virtual unsafe void Add(string ioServiceName, string CANaddress)
        {
            this.Add(IOService.Marshal(Module1.FindIOService(this._server, ioServiceName)), CANaddress);
        }

        /// <summary>
        /// Points the reader at another running server; the read requests are kept, reading stops.
        /// </summary>
        protected virtual unsafe void Reset(IServer server)
        {
            if (this.IsReading)
            {
                this.StopReading();
            }

            this._managedServer = server;
            this._server = (ecu.ent.Server*)server.NativePtr.ToPointer();
        }

        /// <summary>
        /// Called by the SDP server with each IO read; raises ReadRequestPerformed with its
        /// measurement, or with the error of the read.
        /// </summary>
        private void IoCallback(Ixrano.Sdp.Ecu.Facade.IIO io)
        {
            IIOService service;
            this._mutex.WaitOne();
            try
            {
                if (!this._isReading || !this._ioServices.TryGetValue(io.SdpUserData.UserData.Name, out service))
                {
                    return;
                }
            }
            finally
            {
                this._mutex.ReleaseMutex();
            }

            if (io.SdpUserData.HasError)
            {
                this.RaiseReadRequestPerformed(new ReadRequestEventArgs(new Exception(io.SdpUserData.ToString())));
                return;
            }

            this.RaiseReadRequestPerformed(new ReadRequestEventArgs(service, this.CreateMeasurement(service, io.SdpUserData.UserData.Value)));
        }

        /// <summary>
        /// A continuous IO gives its value with the service's limits, the others the value read
        /// among the service's discrete values; each with the physical quantity of its IO.
        /// </summary>
        private IMeasurement CreateMeasurement(IIOService service, string value)
        {
            IPhysicalQuantity quantity = new PhysicalQuantityAdapter(service.IO.PhysicalQuantity);
            if (service.IsContinuous)
            {
                ContinuousMeasurement m = new ContinuousMeasurement();
                m.PhysicalQuantity = quantity;
                m.Value = double.Parse(value, NumberStyles.Float, this._numberFormatInfo);
                m.ValueInStandardUnit = m.Value;
                m.MinValue = service.MinValue;
                m.MaxValue = service.MaxValue;
                m.MinRecommended = service.MinRecommended;
                m.MaxRecommended = service.MaxRecommended;
                m.Resolution = service.Resolution;
                m.DecimalPlaces = service.DecimalPlaces;
                m.ValueOutOfRange = m.Value < service.MinValue || m.Value > service.MaxValue;
                m.Tag = value;
                return m;
            }

            DiscreteMeasurement d = new DiscreteMeasurement();
            d.PhysicalQuantity = quantity;
            d.Tag = value;
            // Named by their SCOMM id: the measurement's text is what the control unit takes back.
            foreach (var v in service.DiscreteValues)
            {
                DiscreteValue discreteValue = new DiscreteValue(v.ScommID, v.NamePresentation, v.ScommID, v.ImagePath);
                d.Values.Add(discreteValue);
                if (v.ScommID == value)
                {
                    d.Value = discreteValue;
                }
            }
            if (service.IsIxranoState)
            {
                d.IxranoStateActivationValue = value;
            }
            return d;
        }
    }
}
