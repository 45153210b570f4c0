/*
 * Event data that names one IActivatable, as carried by IIOReaderActivator.Updated. It is set once
 * in the constructor and is read-only afterwards.
 */
using System;
using Ixrano.Sdp.Measurement;

namespace Ixrano.Sdp.ECU
{
    public class ReadActivateEventArgs : System.EventArgs
    {
        private IActivatable _activatable;

        public ReadActivateEventArgs(IActivatable a)
        {
            this._activatable = a;
        }

        public IActivatable Activatable
        {
            get { return _activatable; }
        }
    }
}
