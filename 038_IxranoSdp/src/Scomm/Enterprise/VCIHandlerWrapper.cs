/*
 * Gets a VCI handler from the hardware manager factory once, at construction, and forwards
 * requests to stop and resume hardware communication to that handler through IHwHandler.
 */
using Ixrano.Sdp.LogHandler;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.Scomm.Enterprise {
    public class VCIHandlerWrapper {

        Ixrano.Sdp.Scomm.Hardware.Facade.IVCIHandler _vciHandler;

        /// <summary>
        /// Returns null instead of throwing when construction fails, after logging the message and
        /// stack trace, so callers must check for null.
        /// </summary>
        static public VCIHandlerWrapper Marshal() {
            VCIHandlerWrapper result = null;
            try {
                result = new VCIHandlerWrapper();
            } catch (Exception ex) {
                Log.WriteErrorLogEvent("Error creating VCIHandlerWrapper. \nMessage: " + ex.Message + " \nStacktrace: " + ex.StackTrace);
                result = null;
            }
            return result;
        }

        public VCIHandlerWrapper() {
            Ixrano.Sdp.Scomm.Hardware.Facade.IBSHardware hardware = Ixrano.Sdp.Scomm.Hardware.Facade.Factory.GetHardwareManager();
            this._vciHandler = hardware.GetVCIHandler();
        }

        public bool StopHwCommunication() {
            // The explicit interface cast throws InvalidCastException if the handler does not
            // implement IHwHandler.
            return ((Ixrano.Sdp.Scomm.Hardware.Facade.IHwHandler)this._vciHandler).StopHwCommunication();
        }

        public bool ResumeHwCommunication() {
            return ((Ixrano.Sdp.Scomm.Hardware.Facade.IHwHandler)this._vciHandler).ResumeHwCommunication();
        }

    }

}
