/*
 * Wraps the hardware layer's VCI supervisor: the constructor asks the factory's hardware manager
 * for the supervisor, each public method forwards to it, and disposal stops supervision and then
 * disposes the supervisor if it implements IDisposable.
 */
using System;
using Ixrano.Sdp.Scomm.Hardware.Facade;
using System.Runtime.InteropServices;



namespace Ixrano.Sdp.Scomm.Enterprise
{
    public class VCISupervisorWrapper : IDisposable
    {
        /// <summary>
        /// Obtained once in the constructor; every method forwards to this instance.
        /// </summary>
        private IVCISupervisor _vciSupervisor;

        #region Constructor
        /// <summary>
        /// Each call builds a new wrapper through the public constructor.
        /// </summary>
        public static VCISupervisorWrapper Marshal()
        {
            return new VCISupervisorWrapper();
        }
        #endregion

       
        #region Constructor

        public VCISupervisorWrapper()
        {

            IBSHardware hardwareManager = Factory.GetHardwareManager();
            _vciSupervisor = hardwareManager.GetVCISupervisor();
        }
        #endregion

        #region Destructors

        private void ReleaseSupervisor()
        {
            _vciSupervisor.StopVCISupervision();
            IDisposable disposeObj = _vciSupervisor as IDisposable;
            if (disposeObj != null)
            {
                disposeObj.Dispose();
            }
        }

        #endregion

        #region Methods

        public void StartVCISupervision()
        {
            _vciSupervisor.StartVCISupervision();
        }

        public void StopVCISupervision()
        {
            _vciSupervisor.StopVCISupervision();
        }

        public void PauseVCISupervision()
        {
            _vciSupervisor.PauseVCISupervision();
        }

        public void ResumeVCISupervision()
        {
            _vciSupervisor.ResumeVCISupervision();
        }

        public bool RecoverVCIError(uint timeout)
        {
            return _vciSupervisor.RecoverVCIError(timeout);
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Only the disposing path stops and releases the supervisor; a call with false does
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _vciSupervisor.StopVCISupervision();

                // The supervisor interface need not be disposable, so it is disposed only when its
                // runtime type implements IDisposable.
                IDisposable disposeObj = _vciSupervisor as IDisposable;
                if (disposeObj != null)
                {
                    disposeObj.Dispose();
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Tells the garbage collector that no finalizer needs to run for this object.
            GC.SuppressFinalize(this);
        }
        #endregion


    }
}
