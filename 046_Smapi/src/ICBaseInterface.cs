using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Smapi.Errors;
using Smapi.Utils;

namespace Smapi
{
    /// <summary>
    /// Base class for .NET classes that need to access native DTC objects. 
    /// 
    /// If UsingExceptions is 'true' a C# Exception is thrown otherwise an error value is returned.
    /// </summary>
	internal partial class NativeDtcBase : IDisposable
	{
		/// <summary>
		/// Owned native DTC pointer; null at construction marks the wrapper as disposed.
		/// </summary>
		protected unsafe ICS_DTC* _nativeInterface; //pointer to the native object

        /// <summary>
        /// Only the constructor sets this, from a null pointer.
        /// </summary>
        protected bool _disposed; //True if disposable has been called.


        /// <summary>
        /// Releases the native object when disposing.
        /// Does not set the _nativeInterface to (0).
        /// </summary>
        private void Dispose_OnInvoke([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            string _traceMessage = GetType().Name + "::Dispose.";
            SmapiTracer.TraceOut(TraceLevel.Verbose, _traceMessage);

            // The pointer is not cleared, so a second Dispose calls Release again.
            Release();

            // Dispose() repeats this; it is idempotent.
            System.GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Releases the native object when finalizing.
        /// Does not set the _nativeInterface to (0).
        /// </summary>
        private void Finalize_OnInvoke()
        {
            string _traceMessage = GetType().Name + "::Finalize.";
            SmapiTracer.TraceOut(TraceLevel.Verbose, _traceMessage);

            // Runs on the finalizer thread, where other managed objects may already be gone.
            Release();
        }


        /// <summary>
        /// Override this function in any class that needs special handling.
        /// Does not set the _nativeInterface to (0).
        /// </summary>
        public virtual void SetDisposed()
        {
            string _traceMessage = GetType().Name + "::SetDisposed.";
            SmapiTracer.TraceOut(TraceLevel.Verbose, _traceMessage);

            // Releases without touching _disposed or the finalizer registration.
            Release();
        }


        /// <summary>
        /// Returns the native pointer.
        /// </summary>
        public virtual unsafe ICS_DTC* GetPointer()
        {
            return _nativeInterface;
        }


        /// <summary>
        /// Some functions should only be called if the objects are
        /// still in use, not if they have been disposed.
        /// Checks if '_disposed == true', traces a message
        /// and throws an ObjectDisposedException wrapping the given exception.
        /// All functions can not be checked in this way, some need to return cached
        /// data to be able to trace the object or any container. Like the ToString in IEnum.
        /// </summary>
        protected virtual void AssertNotDisposed(Exception e)
        {
            // With exceptions off, the caller continues after the trace.
            if (_disposed)
            {
                string _className = GetType().Name;

                string _traceMessage = "Using disposed {0} object.";
                SmapiTracer.TraceOut(TraceLevel.Error,_traceMessage, _className);

                if (Configuration.UsingExceptions)
                {
                    throw new ObjectDisposedException("Inner object is null (disposed) in " + _className + " object.", e);
                }
            }
        }


        /// <summary>
        /// Checks whether the exception indicates that SCOMM_APP.dll is missing.
        /// </summary>
        protected virtual void AssertScommExisting(Exception e)
        {
            string _name = e.GetType().Name;
            // Matches the short type name SEHException only.
            if (0 == String.Compare(_name, "SEHException"))
            {
                // Trace an error message for this special exception.
                string _traceMessage = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
                SmapiTracer.TraceOut(TraceLevel.Error, _traceMessage);

                if (Configuration.UsingExceptions)
                {
                    // The cause is not attached to the thrown exception.
                    throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
                }
            }
        }


        /// <summary>
        /// Calculate the source method by using a StackFrame.
        /// This is in many cases the same as the attribute <see cref="HResultException.SourceMethod"/>.
        /// </summary>
        protected virtual void ResetSourceMethod(HResultException e)
        {
            // Frame 1 is the caller; inlining may change the name recorded.
            StackFrame _stackFrame = new StackFrame(1, false);
            e.SourceMethod = _stackFrame.GetMethod().Name;
        }


		/// <summary>
		/// If UsingExceptions is 'true' a C# Exception is thrown otherwise an error value is returned.
        /// Between those states a trace message is generated/debugged.
		/// </summary>
        protected virtual ScommHResult HandleException(Exception e)
        {
            // NoException carries a result code and is returned without tracing.
            if (e is NoException)
            {
                return (e as NoException).HResult;
            }

            string _className = GetType().Name;

            if (Configuration.UsingExceptions)
            {
                // A disposed wrapper reports ObjectDisposedException for any failure.
                if (_disposed)
                {
                    string _traceMessage1 = "Using disposed {0} object.";
                    SmapiTracer.TraceOut(TraceLevel.Error, _traceMessage1, _className);

                    throw new ObjectDisposedException("Inner object is null (disposed) in " + _className + " object.", e);
                }

                string _traceMessage2 = e.Message;
                SmapiTracer.TraceOut(TraceLevel.Error, _traceMessage2);

				throw new HResultException(e);
            }

            if (_disposed)
            {
                SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", _className);
            }
            else
            {
                string _traceMessage3 = e.Message;
                SmapiTracer.TraceOut(TraceLevel.Error, _traceMessage3);
            }

            // In return-code mode the specific failure becomes EN_FAIL.
            return ScommHResult.EN_FAIL;
        }


        /// <summary>
        /// Main Dispose function, releases the native object.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // true is an explicit Dispose; false comes from the finalizer.
            if (disposing)
            {
                Dispose_OnInvoke(disposing);
            }
            else 
            {
                Finalize_OnInvoke();
            }
        }


        /// <summary>
        /// Implement Dispose as a public, nonvirtual method which calls the Dispose method.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

		
        /// <summary>
        /// Null is accepted and produces an object already flagged as disposed.
        /// </summary>
        public unsafe NativeDtcBase(ICS_DTC* nativeInterface)
        {
            _nativeInterface = nativeInterface;

            // Used to test ObjectDisposedException and trace functions.
            _disposed = (IntPtr.Zero == (IntPtr)(nativeInterface));
        }
	}


    /// <summary>
    /// Base class for wrapper objects around native DTC interfaces.
    /// </summary>
	internal class DtcObjectBase : NativeDtcBase, ICBaseInterface
	{
		public virtual string ClassType() { return GetType().Name; }
        private void Dispose_OnInvoke([MarshalAs(UnmanagedType.U1)] bool disposing) 
        {
        }

        private void Finalize_OnInvoke() 
        {
        }
        /// <summary>
        /// The base release sits in finally so it runs even when the hook throws.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Dispose_OnInvoke(disposing);
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else 
            {
                try
                {
                    Finalize_OnInvoke();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }


        public unsafe DtcObjectBase(ICS_DTC* nativeInterface) : base(nativeInterface)
        {
        }
	}
}
