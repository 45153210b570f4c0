/*
 * Event data for one IO read attempt. It carries either an Exception or the IIOService together
 * with its IMeasurement. IsOK and HasError are computed from which fields are set, and all three
 * properties stay writable after construction.
 */
using System;
using Ixrano.Sdp.Measurement;

namespace Ixrano.Sdp.ECU
{
    public class ReadRequestEventArgs : System.EventArgs
    {
        private IIOService ioService;
        private IMeasurement measurement;
        private Exception e;

        public ReadRequestEventArgs(Exception e)
        {
            this.Exception = e;
        }

        public ReadRequestEventArgs(IIOService s, IMeasurement m)
        {
            this.IOService = s;
            this.Measurement = m;
        }

        public IIOService IOService
        {
            get { return ioService; }
            set { ioService = value; }
        }

        public IMeasurement Measurement
        {
            get { return measurement; }
            set { measurement = value; }
        }

        public Exception Exception
        {
            get { return e; }
            set { e = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is OK.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is OK; otherwise, <c>false</c>.
        /// </value>
        public bool IsOK
        {
            // Needs both parts, so an instance built from an Exception alone is never OK.
            get { return null != IOService && null != Measurement; }
        }

        public bool HasError
        {
            // Independent of IsOK: setting the service, the measurement and an Exception makes
            // both flags true.
            get { return null != Exception; }
        }
    }
}
