using System;
using System.Diagnostics;

using Smapi.Utils;
using Smapi.Errors;

namespace Smapi
{
    internal partial class NativeResponsesBase : IDisposable
    {
        /// <summary>
        /// Pointer to native interface
        /// </summary>
        protected unsafe ICS_Responses* _nativeInterface;

        /// <summary>
        /// Disposing state
        /// </summary>
        protected bool _disposed;

        #region Methods

        //=================================================================================================

        /// <summary>
        /// Dispose the object. If explicitDisposing is false the Finalize method has been called.
        /// This method is the real implementation of the IDisposable interface.
        /// </summary>
        /// <param name="explicitDisposing">True if Dispose method was explicitly called, false if Finalize has been called.</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool explicitDisposing)
        {
            // Both paths call Release. Only the explicit path also suppresses finalization.
            if (explicitDisposing)
            {
                // Get method name
                string txt = this.GetType().Name + "::Dispose.";
                SmapiTracer.TraceOut(TraceLevel.Verbose, txt);

                // Access unmanaged resource ...
                Release();

                // Take current instance of the object off the finalization queue so that the Finalize method is not called twice.
                GC.SuppressFinalize(this);
            }
            else
            {
                // Get method name
                string txt = this.GetType().Name + "::Finalize.";
                SmapiTracer.TraceOut(TraceLevel.Verbose, txt);

                // Release all unmanaged objects
                Release();
            }
        }
        //=================================================================================================

        public virtual void SetDisposed()
        {
            // Get method name
            string txt = this.GetType().Name + "::SetDisposed.";
            SmapiTracer.TraceOut(TraceLevel.Verbose, txt);

            // Release unmanaged objects. Call Release method
            Release();
        }

        public virtual unsafe ICS_Responses* GetPointer()
        {
            return _nativeInterface;
        }
        //=================================================================================================

        protected virtual void AssertNotDisposed(Exception ex)
        {
            // Without exceptions enabled, this only writes a trace, and the caller carries on with
            // the disposed object.
            if (_disposed)
            {
                // Get method name
                string name = this.GetType().Name;
                
                // Trace error message to log file if exist.
                string txt = "Using disposed {0} object.";
                SmapiTracer.TraceOut(TraceLevel.Error, txt, name);

                // Throw exception.
                if (Configuration.UsingExceptions)
                {
                    throw new ObjectDisposedException("Inner object is null (disposed) in " + name + " object.", ex);
                }
            }
        }

        protected virtual void AssertScommExisting(Exception ex)
        {
            string txt = string.Empty;

            string exName = ex.GetType().Name;
            // The type is compared by its short name, which is "SEHException" for a native
            // structured exception that reached managed code.
            if (0 == string.Compare(exName, "SEHException"))
            {
                txt = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
                
                // Trace error message to log file if exist.
                SmapiTracer.TraceOut(TraceLevel.Error, txt);

                // Throw exception.
                if (Configuration.UsingExceptions)
                {
                    throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
                }
            }
        }

        protected virtual void ResetSourceMethod(HResultException ex)
        {
            // If exception was thrown on low level reset Source property
            StackFrame frame = new StackFrame(1, false);
            ex.SourceMethod = frame.GetMethod().Name;
        }

        /// <summary>
        /// Handles given exception. Translates it to HRESULT variable.
        /// </summary>
        /// <param name="ex">The captured exception</param>
        /// <returns>Translated HRESULT.</returns>
        protected virtual ScommHResult HandleException(Exception ex)
        {
            // Check if it is NoException
            NoException e = ex as NoException;
            // A NoException carries a result code, not a failure. That code is returned as it is
            // and nothing is traced.
            if (null != (NoException)e)
            {
                return e.HResult;
            }

            // Trace error to error log file if exist
            string txt;
            string name = this.GetType().Name;
            // With exceptions enabled, this method never returns; it always throws. A disposed
            // object gives ObjectDisposedException and anything else is wrapped in
            // HResultException.
            if (Configuration.UsingExceptions)
            {
                if (_disposed)
                {
                    txt = "Using disposed {0} object.";
                    SmapiTracer.TraceOut(TraceLevel.Error, txt, name);
                    throw new ObjectDisposedException("Inner object is null (disposed) in " + name + " object.", ex);
                }

                txt = ex.Message;
                SmapiTracer.TraceOut(TraceLevel.Error, txt);
                throw new HResultException(ex);
            }

            if (_disposed)
            {
                txt = "Using disposed {0} object.";
                SmapiTracer.TraceOut(TraceLevel.Error, txt, name);
            }
            else
            {
                txt = ex.Message;
                SmapiTracer.TraceOut(TraceLevel.Error, txt);
            }
            
            // When exceptions are disabled, every failure is reduced to EN_FAIL and only the trace
            // keeps the detail.
            return ScommHResult.EN_FAIL;
        }
        //=================================================================================================

        #region IDisposable Members

        public void Dispose()
        {
            // Dispose of the resources...
            Dispose(true);
            
            // Take this object off the finalization queue and prevent finalization code for this object
            // from executing a second time
            GC.SuppressFinalize(this);
        }
        #endregion //IDisposable Members

        /// <summary>
        /// Constructor
        /// </summary>
        public unsafe NativeResponsesBase(ICS_Responses* nativeInterface)
        {
            _nativeInterface = nativeInterface;

            // A null native pointer marks the object as disposed as soon as it is constructed, so
            // its use is reported like use after disposal.
            _disposed = ((IntPtr)nativeInterface == (IntPtr)0);
        }
        //=================================================================================================
        #endregion
    }
}
