/*
 * Exposes an IOReaderActivator to callers and data binding: activation, pin resets and starting or
 * stopping reading all pass straight to the one reader the wrapper owns, and that reader is
 * disposed with the wrapper. HasActivations is only a flag kept here and announced through
 * property change notification, and nothing in this class sets it.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.UserFramework.User;
using System.Collections.ObjectModel;

namespace Ixrano.Sdp.ECU.User
{
    public class ReadIOModelWrapper : ModelWrapper
    {
        private Boolean _hasActivations = false;
        /// <summary>The reader of the IOs shown; it gets its server through Restart.</summary>
        private IOReaderActivator ioReader = new IOReaderActivator();

        /// <summary>
        /// On explicit disposal the reader is disposed first and the base disposal runs in finally,
        /// so the base still cleans up if the reader throws; the finalizer path skips the reader
        /// because it is a managed object.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                try
                {
                    managedDTORImpl();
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
        /// <summary>
        /// The null check only matters if ioReader is cleared at some point, since the field starts
        /// out with a new activator.
        /// </summary>
        private void managedDTORImpl()
        {
                IDisposable reader = this.ioReader;
                if (reader != null)
                {
                    reader.Dispose();
                }
        }

        public Boolean HasActivations
        {
            get
            {
                return this._hasActivations;
            }
            set
            {
                this._hasActivations = value;
                // Raised after the store, so listeners that read HasActivations see the new value;
                // it fires even when the value is unchanged.
                NotifyPropertyChanged("HasActivations");
            }
        }
        public ObservableCollection<IActivatable> Activatables
        {
            get
            {
                return this.ioReader.Activatables;
            }
        }
        public ICollection<IIOService> IOServices
        {
            get
            {
                return this.ioReader.IOServices;
            }
        }

        public void Activate(IActivatable a)
        {
            this.ioReader.Activate(a);
        }
        public void Deactivate(IActivatable a)
        {
            this.ioReader.Deactivate(a);
        }
        public void ResetAllPins()
        {
            this.ioReader.ResetAllPins();
        }
        public void ResetPin(String ioName)
        {
            this.ioReader.ResetPin(ioName);
        }
        /// <summary>
        /// Returns a new, separate reader bound to the same server as the owned activator, whereas
        /// GetIOReader returns the owned activator itself.
        /// </summary>
        public IIOReader CreateIOReader()
        {
            return new IOReader(this.ioReader.Server);
        }
        public IIOReader GetIOReader()
        {
            return ioReader;
        }
        public void StartReading()
        {
            this.ioReader.StartReading();
        }
        public void StopReading()
        {
            this.ioReader.StopReading();
        }
    }
}
