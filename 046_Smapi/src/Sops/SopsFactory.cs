using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Smapi;
using Smapi.Utils;

namespace Smapi.Sops
{
    /// <summary>
    /// Class - factory of sops objects. 
    /// </summary>
    public partial class SopsFactory : IDisposable
    {
        /// <summary>
        /// This is null when creation failed.
        /// </summary>
        private unsafe ICS_SCOMM_SOPS_Factory* _nativeSopsFactory;
        private string _error;
        private bool _disposed;

        #region Constructors and destructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public unsafe SopsFactory()
        {
            // Allocate native factory object.
            ICS_SCOMM_SOPS_Factory* nativeSopsFactory = m8UU_SAPI_SOPS_Factory_Create();
            _nativeSopsFactory = nativeSopsFactory;
            // A null result from the native create leaves the object marked disposed, so a failed
            // creation and a disposed object are reported the same way by AssertNotDisposed.
            _disposed = nativeSopsFactory == null;
        }

        /// <summary>
        /// Disposing of instance of object.
        /// </summary>
        void DoDisposing()
        {
            // Trace disposing of instance.
            string stringBuffer = GetType().Name + "::Dispose.";
            SmapiTracer.TraceOut(TraceLevel.Verbose, stringBuffer);

            // Dispose resorces.
            Release();
            // This stops the finalizer from running DoFinalizing again after an explicit dispose.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizing.
        /// </summary>
        void DoFinalizing()
        {
            // Trace disposing of instance.
            string stringBuffer = GetType().Name + "::Finalize.";
            SmapiTracer.TraceOut(TraceLevel.Verbose, stringBuffer);

            // Dispose resorces.
            Release();
        }

        #endregion Constructors and destructor

        #region Public methods

        /// <summary>
        /// Error.
        /// </summary>
        /// <returns>Error.</returns>
        [Obsolete()]
        public string GetErrorInfo()
        {
            // This is null until AssertNotDisposed records an error.
            return _error;
        }

        /// <summary>
        /// Error info.
        /// </summary>
        [Obsolete()]
        public string ErrorInfo
        {
            get { return _error; }
        }

        #endregion Public methods

        #region Helpers
        /// <summary>
        /// Assert is factory disposed.
        /// </summary>
        /// <param name="pExceptionX">Exception.</param>
        void AssertNotDisposed(Exception pExceptionX)
        {
            if (_disposed)
            {
                _error = "Native SopsFactory doesn't exist. Failed in creation or this object is disposed.";

                // Trace fatal state.
                string objectName = GetType().Name;
                const string message = "Using disposed {0} object.";
                SmapiTracer.TraceOut(TraceLevel.Error, message, objectName);


                // Throw exception if need to.
                if (Configuration.UsingExceptions)
                {
                    // This throws only when Configuration.UsingExceptions is set. Otherwise the
                    // caller carries on after the trace, with _error holding the text. pExceptionX
                    // becomes the inner exception and may be null.
                    throw new ObjectDisposedException("Inner object is null (disposed) in " + objectName + " object.", pExceptionX);
                }
            }
        }

        #endregion Helpers

        #region IDisposable Members
        /// <summary>
        /// Destructor.
        /// </summary>
        /// <param name="disposing">Flag to dispose resourse.</param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // true comes from Dispose(). false is the finalization path, which is traced as
            // Finalize and does not suppress finalization.
            if (disposing)
            {
                // Dispose managed code explicitly.
                DoDisposing();

            }
            else
            {
                // Dispose native resorces during Finalize.
                DoFinalizing();
            }
        }

        /// <summary>
        /// Destruct of managed and native resorces.
        /// </summary>
        public void Dispose()
        {
            // Dispose managed code explicitly.
            this.Dispose(true);

            // Suppress Finalize because object disposed explictly.
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Members
    }
}
