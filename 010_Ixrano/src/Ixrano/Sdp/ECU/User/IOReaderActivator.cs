using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Measurement;

namespace Ixrano.Sdp.ECU.User
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows;

    using Ixrano.Sdp.Ecu.Facade;

    /// <summary>
    /// This class performs reading and activation of IOServices.
    /// </summary>
    public partial class IOReaderActivator : IOReader, IIOReaderActivator
    {

        /// <summary>
        /// Attach client delegate (void function with IActivatable parameter) to this DispatcherTimer.
        /// </summary>
        /// <param name="activatable">IActivatable to set T3 timer for.</param>
        private delegate void DispatcherCallback(IActivatable activatable);
        
        #region Events

        ///<summary>
        ///Updated event - generates an event when an activatable has been read.
        ///</summary>
        public virtual event EventHandler<ReadActivateEventArgs> Updated;

        #endregion Events

        #region Member variables

        /// <summary>
        /// List of IActivatables read.
        /// </summary>
        private ObservableCollection<IActivatable> _activatables;

        /// <summary>
        /// Dictionary of T3 timers. 
        /// </summary>
        private Dictionary<string, Timer> _timers;

        /// <summary>
        /// Activation on.
        /// </summary>
        private bool _isActivationEnabled;

        /// <summary>
        /// Log handler factory.
        /// </summary>
        unsafe private lh.LogHandlerFactory* _lhf;

        /// <summary>
        /// Log handler.
        /// </summary>
        unsafe private lh.ILogHandler* _lh;

        #endregion Member variables

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IOReaderActivator"/> class.
        /// </summary>
        public IOReaderActivator(IServer server)
            : base(server)
        {
            try
            {
                // The collections must exist before anything that reads them, such as Remove,
                // Reset or the read callback. Initialize is therefore called from every
                // constructor.
                this.Initialize();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IOReaderActivator"/> class.
        /// </summary>
        public unsafe IOReaderActivator(ecu.IServer* server)
            : base(server)
        {
            try
            {
                this.Initialize();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IOReaderActivator"/> class.
        /// </summary>
        public IOReaderActivator()
        {
            try
            {
                this.Initialize();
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
        /// Gets all activatable ios.
        /// </summary>
        public virtual ObservableCollection<IActivatable> Activatables
        {
            get
            {
                return this._activatables;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsActivationEnabled indicating if activation is enabled.
        /// </summary>
        public virtual bool IsActivationEnabled
        {
            get
            {
                return this._isActivationEnabled;
            }
            set
            {
                this._isActivationEnabled = value;

                // The change is announced on every set, even when the value is the same as before.
                this.NotifyPropertyChanged("IsActivationEnabled");
            }
        }

        #endregion Interface methods and properties

        #region Inheritance methods and properties

        /// <summary>
        /// Raises the <see cref="E:Updated"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Ixrano.Sdp.ECU.User.ReadRequestEventArgs"/> instance containing the event data.</param>
        protected override void OnReadRequestPerformed(ReadRequestEventArgs e)
        {
            // Failed reads are dropped. Only a successful read updates the matching activatable,
            // and it raises Updated only for IOs that are present in Activatables.
            if (e.IsOK)
            {
                IActivatable activatable = this.Find(e.IOService.IO.Name);
                if (null != activatable)
                {
                    activatable.Measurement = e.Measurement;
                    // The measurement is stored first so that the deactivation value is derived
                    // from the new reading.
                    activatable.UpdateDeactivationValue();

                    if (null != Updated)
                    {
                        this.Updated(this, new ReadActivateEventArgs(activatable));
                    }
                }
            }
        }

        /// <summary>
        /// Restarts the IOReaderActivator.
        /// </summary>
        /// <param name="managedServer">Running server.</param>
        protected override void Reset(IServer managedServer)
        {
            // The base is reset first. Then every pending deactivation timer is disposed so that
            // none fires against the activatables cleared just after.
            base.Reset(managedServer);

            foreach (IDisposable timer in this._timers.Values)
            {
                if (timer != null)
                {
                    timer.Dispose();
                }
            }

            this._timers.Clear();
            this._activatables.Clear();
        }

        /// <summary>
        /// Removes the ioService with the specified name.
        /// </summary>
        /// <param name="ioName">Name of IO.</param>
        protected override void Remove(string ioName)
        {
            base.Remove(ioName);

            IActivatable activatableToRemove = null;

            // Only the first activatable with this IO name is removed, and its deactivation timer
            // is left in place.
            foreach (IActivatable ga in this.Activatables)
            {
                if (ga.IOService.IO.Name == ioName)
                {
                    activatableToRemove = ga;
                    break;
                }
            }

            if (null != activatableToRemove)
            {
                this.Activatables.Remove(activatableToRemove);
            }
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
                    this.NaturalDispose();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        #endregion Inheritance methods and properties

        #region Auxilliary methods and properties

        /// <summary>
        /// Initialize this class.
        /// </summary>
        private void Initialize()
        {
            this._activatables = new ObservableCollection<IActivatable>();
            this._timers = new Dictionary<string, Timer>();
            // Activation starts enabled.
            this._isActivationEnabled = true;
        }

        /// <summary>
        /// Creates the T3 Deactivation timer.
        /// </summary>
        /// <param name="activatable">Activatable that should be deactivated when timer expires.</param>
        private void CreateDeactivationTimer(IActivatable activatable)
        {
            // TimeLimit is already in milliseconds, since IOService multiplies by 1000, and the
            // period of -1 makes the timer fire only once. For example, 2.5 s becomes 2500 ms. An
            // existing timer under the same name is overwritten without being disposed.
            this._timers[activatable.IOService.IO.Name] =
                new Timer(this.DeactivationTimerCallback, activatable, (int)activatable.IOService.TimeLimit, -1);
        }

        /// <summary>
        /// Removes the deactivation timer for the specified activatable.
        /// </summary>
        /// <param name="activatable">Activatable whose timer shoud be canceled.</param>
        private void RemoveDeactivationTimer(IActivatable activatable)
        {
            if (this._timers.ContainsKey(activatable.IOService.IO.Name))
            {
                Timer timer = this._timers[activatable.IOService.IO.Name];
                // The entry is removed before the timer is disposed, so the dictionary never holds
                // a disposed timer.
                this._timers.Remove(activatable.IOService.IO.Name);

                if (timer != null)
                {
                    timer.Dispose();
                }
            }
        }

        /// <summary>
        /// Called when a timer expires.
        /// </summary>
        /// <param name="state">The activatable to stop.</param>
        private void DeactivationTimerCallback(object state)
        {
            try
            {
                var activatable = (IActivatable)state;
                // The timer fires on a thread-pool thread. Deactivate is marshalled synchronously
                // to the WPF dispatcher because the activatables belong to the UI.
                System.Windows.Application.Current.Dispatcher.Invoke(
                    (DispatcherCallback)this.Deactivate, new object[] { activatable });
            }
            catch (Exception e)
            {
                // Failures are only traced, because an exception escaping a timer callback would
                // end the process.
                Trace.TraceError(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "IOReaderActivator::DeactivationTimerCallback: {0}", e.Message));
            }
        }

        /// <summary>
        /// Finds the specified IO name.
        /// </summary>
        /// <param name="key">IO name.</param>
        /// <returns>An IActivatable instance.</returns>
        private IActivatable Find(string key)
        {
            // This is a linear search that returns the first match by IO name, or null if none
            // matches.
            foreach (IActivatable activatable in this.Activatables)
            {
                if (key == activatable.IOService.IO.Name)
                {
                    return activatable;
                }
            }

            return null;
        }

        #endregion Auxilliary methods and properties
    }
}
