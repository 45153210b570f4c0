/*
 * Holds a raw ICS_Product pointer and gives ProductWrapper and ProductErrorInfo their dispose and
 * error plumbing. Explicit Dispose, the disposing-false path and SetDisposed each trace at verbose
 * level and then call Release. Caught exceptions are handled according to
 * Configuration.UsingExceptions. When it is enabled, the helpers throw ObjectDisposedException,
 * FileNotFoundException or HResultException. When it is disabled they only trace, and
 * HandleException returns a ScommHResult instead.
 */
namespace Smapi
{
    using Smapi.Errors;
    using Smapi.Utils;
    using System;
    using System.Diagnostics;
    using System.IO;

    internal partial class NativeProductBase : IDisposable
    {
        protected unsafe ICS_Product* _nativeInterface;
        protected bool _disposed;

        public unsafe NativeProductBase(ICS_Product* nativeInterface)
        {
            this._nativeInterface = nativeInterface;
            // Constructing with a null pointer leaves the object marked disposed, so the assert
            // helpers and HandleException treat it as disposed.
            this._disposed = nativeInterface == null;
        }

        private void ReleaseOnDispose()
        {
            SmapiTracer.TraceOut(TraceLevel.Verbose, base.GetType().Name + "::Dispose.");
            this.Release();
            // After an explicit release no finalization work remains.
            GC.SuppressFinalize(this);
        }

        private void ReleaseOnFinalize()
        {
            SmapiTracer.TraceOut(TraceLevel.Verbose, base.GetType().Name + "::Finalize.");
            // Reached when Dispose runs with disposing false; finalization is not suppressed on
            // this path.
            this.Release();
        }

        public virtual void SetDisposed()
        {
            SmapiTracer.TraceOut(TraceLevel.Verbose, base.GetType().Name + "::SetDisposed.");
            this.Release();
        }

        public virtual unsafe ICS_Product* GetPointer()
        {
            return this._nativeInterface;
        }

        protected virtual void AssertNotDisposed(Exception e)
        {
            // When exceptions are off this only traces, so the caller continues with the disposed
            // object.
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
            // Only an SEHException, compared by type name, is reported as a missing SCOMM_APP.dll;
            // anything else is ignored.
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
            // Skipping one frame makes SourceMethod the name of the method that called this
            // helper.
            StackFrame frame = new StackFrame(1, false);
            e.SourceMethod = frame.GetMethod().Name;
        }

        protected virtual ScommHResult HandleException(Exception e)
        {
            // NoException carries a result rather than a failure, so its HResult is returned
            // unchanged whatever the exception mode.
            NoException noException = e as NoException;
            if (noException != null)
            {
                return noException.HResult;
            }
            string typeName = base.GetType().Name;
            if (Configuration.UsingExceptions)
            {
                // Disposal takes precedence: a disposed object throws ObjectDisposedException even
                // when e came from another cause.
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
            // With exceptions off, every failure other than NoException reports EN_FAIL, and the
            // details appear only in the trace.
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
