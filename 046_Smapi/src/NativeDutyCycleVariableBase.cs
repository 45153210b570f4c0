/*
 * Holds a raw ICS_DutyCycleVariable pointer and supplies the dispose and error plumbing that the
 * duty-cycle wrappers build on. Explicit Dispose, the disposing-false path and SetDisposed each
 * write a verbose trace and then call Release. The error helpers handle a caught exception
 * according to Configuration.UsingExceptions. With exceptions enabled they throw
 * ObjectDisposedException, FileNotFoundException or HResultException. With exceptions disabled
 * they only trace, and HandleException returns a ScommHResult instead.
 */
namespace Smapi
{
    using Smapi.Errors;
    using Smapi.Utils;
    using System;
    using System.Diagnostics;
    using System.IO;

    internal partial class NativeDutyCycleVariableBase : IDisposable
    {
        protected unsafe ICS_DutyCycleVariable* _nativeInterface;
        protected bool _disposed;

        public unsafe NativeDutyCycleVariableBase(ICS_DutyCycleVariable* nativeInterface)
        {
            this._nativeInterface = nativeInterface;
            // A null pointer counts as disposed from the start, so later checks report any use of
            // it as use of a disposed object.
            this._disposed = nativeInterface == null;
        }

        private void ReleaseOnDispose()
        {
            SmapiTracer.TraceOut(TraceLevel.Verbose, base.GetType().Name + "::Dispose.");
            this.Release();
            // After an explicit release the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        private void ReleaseOnFinalize()
        {
            SmapiTracer.TraceOut(TraceLevel.Verbose, base.GetType().Name + "::Finalize.");
            // This is the disposing == false path of Dispose, and it does not suppress
            // finalization.
            this.Release();
        }

        public virtual void SetDisposed()
        {
            SmapiTracer.TraceOut(TraceLevel.Verbose, base.GetType().Name + "::SetDisposed.");
            this.Release();
        }

        public virtual unsafe ICS_DutyCycleVariable* GetPointer()
        {
            return this._nativeInterface;
        }

        /// <summary>
        /// With exceptions disabled, a disposed object is only traced and the caller carries on.
        /// </summary>
        protected virtual void AssertNotDisposed(Exception e)
        {
            if (this._disposed)
            {
                string typeName = base.GetType().Name;
                SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", typeName);
                if (Configuration.UsingExceptions)
                {
                    throw new ObjectDisposedException("Inner object is null (disposed) in " + typeName + " object.", e);
                }
            }
        }

        protected virtual void AssertScommExisting(Exception e)
        {
            string exceptionName = e.GetType().Name;
            // The SEHException is matched by type name; any other exception type falls through
            // with no action.
            if (string.Compare(exceptionName, "SEHException") == 0)
            {
                SmapiTracer.TraceOut(TraceLevel.Error, "Unrecognized exception: SCOMM_APP.dll is probably missing!");
                if (Configuration.UsingExceptions)
                {
                    throw new FileNotFoundException("SCOMM_APP.dll is missing.");
                }
            }
        }

        protected virtual void ResetSourceMethod(HResultException e)
        {
            // Frame 1 is the caller of ResetSourceMethod, so SourceMethod names the method that
            // called this helper rather than the helper itself.
            StackFrame frame = new StackFrame(1, false);
            e.SourceMethod = frame.GetMethod().Name;
        }

        protected virtual ScommHResult HandleException(Exception e)
        {
            // A NoException carries a result, not a failure, so its HResult comes back unchanged
            // in either exception mode.
            NoException noException = e as NoException;
            if (noException != null)
            {
                return noException.HResult;
            }
            string typeName = base.GetType().Name;
            // In this mode the method never returns for any other exception. If the object is
            // disposed, ObjectDisposedException is thrown no matter what e was.
            if (Configuration.UsingExceptions)
            {
                if (this._disposed)
                {
                    SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", typeName);
                    throw new ObjectDisposedException("Inner object is null (disposed) in " + typeName + " object.", e);
                }
                SmapiTracer.TraceOut(TraceLevel.Error, e.Message);
                throw new HResultException(e);
            }
            if (this._disposed)
            {
                SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", typeName);
            }
            else
            {
                SmapiTracer.TraceOut(TraceLevel.Error, e.Message);
            }
            // Without exceptions, every failure other than NoException becomes EN_FAIL, and the
            // original message survives only in the trace.
            return ScommHResult.EN_FAIL;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ReleaseOnDispose();
            }
            else
            {
                this.ReleaseOnFinalize();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
