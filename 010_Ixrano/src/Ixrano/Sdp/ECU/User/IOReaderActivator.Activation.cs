namespace Ixrano.Sdp.ECU.User
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    public partial class IOReaderActivator
    {
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Activates the IO with the activatable's activation value; a continuous value outside the
        /// service's limits is refused. An IO with a time limit is deactivated when it runs out.
        /// </summary>
        public virtual void Activate(IActivatable activatable)
        {
            if (!this.IsActivationEnabled)
            {
                throw new InvalidOperationException("IO activation is not enabled.");
            }

            IIOService s = activatable.IOService;
            if (s.IsContinuous)
            {
                double value = double.Parse(activatable.ActivationValue, NumberStyles.Float, CultureInfo.InvariantCulture);
                if (value < s.MinValue || value > s.MaxValue)
                {
                    throw new ArgumentOutOfRangeException("ActivationValue", activatable.ActivationValue,
                        "Activation value of " + s.IO.Name + " is outside " + s.MinValue + " .. " + s.MaxValue);
                }
            }

            this.SdpServer.IOHandling.UpdateIO(s.IO.Name, activatable.ActivationValue);
            activatable.IsActivated = true;

            if (s.HasTimeLimit)
            {
                this.CreateDeactivationTimer(activatable);
            }
        }

        /// <summary>
        /// Gives the IO back its value from before the activation.
        /// </summary>
        public virtual void Deactivate(IActivatable activatable)
        {
            this.RemoveDeactivationTimer(activatable);
            this.SdpServer.IOHandling.UpdateIO(activatable.IOService.IO.Name, activatable.DeactivationValue);
            activatable.IsActivated = false;
        }

        /// <summary>
        /// Hands the IO back to the control unit.
        /// </summary>
        public virtual void ResetPin(string ioName)
        {
            this.SdpServer.IOHandling.ResetIO(ioName);

            IActivatable activatable = this.Find(ioName);
            if (null != activatable)
            {
                this.RemoveDeactivationTimer(activatable);
                activatable.IsActivated = false;
            }
        }

        /// <summary>
        /// Hands every IO back to the control unit.
        /// </summary>
        public virtual void ResetAllPins()
        {
            this.SdpServer.IOHandling.ResetAllIO();

            foreach (IActivatable activatable in this.Activatables)
            {
                this.RemoveDeactivationTimer(activatable);
                activatable.IsActivated = false;
            }
        }

        /// <summary>
        /// An activatable IO service also gets its activatable.
        /// </summary>
        protected override void AddRequest(string requestName, IIOService ioService, string CANaddress)
        {
            base.AddRequest(requestName, ioService, CANaddress);

            if (ioService.IsActivatable && null == this.Find(ioService.IO.Name))
            {
                this.Activatables.Add(new Activatable(ioService, CANaddress));
            }
        }

        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Stops the pending deactivation timers when the object is disposed.
        /// </summary>
        private void NaturalDispose()
        {
            foreach (IDisposable timer in this._timers.Values)
            {
                if (timer != null)
                {
                    timer.Dispose();
                }
            }

            this._timers.Clear();
        }
    }
}
