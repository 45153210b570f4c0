using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Smapi.Errors;
using Smapi.Utils;

namespace Smapi
{
    /// <summary>
    /// Base class for .NET classes that need to access native enum objects. 
    /// Provide the constructor that takes a native Interface Pointer as an argument.
    /// 
    /// If UsingExceptions is 'true' a C# Exception is thrown otherwise an error value is returned.
    /// </summary>
	internal partial class NativeEnumBase : IDisposable
	{
		/// <summary>
		/// Owned native enum pointer; null at construction marks the wrapper as disposed from the
		/// start.
		/// </summary>
		protected unsafe ICS_Enum* _nativeInterface; //pointer to the native object

        /// <summary>
        /// Set only by the constructor for a null pointer; Dispose and SetDisposed do not change
        /// it.
        /// </summary>
        protected bool _disposed; //True if disposable has been called.


        /// <summary>
        /// Releases the native object when disposing.
        /// </summary>
        private void Dispose_OnInvoke([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            string _traceMessage = GetType().Name + "::Dispose.";
            SmapiTracer.TraceOut(TraceLevel.Verbose, _traceMessage);

            // Release is called on every Dispose(true), so a second Dispose reaches Release again.
            Release();

            // Dispose() also calls SuppressFinalize after this, which is harmless to repeat.
            System.GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Releases the native object when finalizing.
        /// </summary>
        private void Finalize_OnInvoke()
        {
            string _traceMessage = GetType().Name + "::Finalize.";
            SmapiTracer.TraceOut(TraceLevel.Verbose, _traceMessage);

            // Runs on the finalizer thread, so Release must not depend on other managed objects
            // still being alive.
            Release();
        }


        /// <summary>
        /// Override this function in any class that needs special handling.
        /// </summary>
        public virtual void SetDisposed()
        {
            string _traceMessage = GetType().Name + "::SetDisposed.";
            SmapiTracer.TraceOut(TraceLevel.Verbose, _traceMessage);

            // Releases the native object without running the Dispose path or suppressing
            // finalization.
            Release();
        }


        /// <summary>
        /// Returns the native pointer.
        /// </summary>
        public virtual unsafe ICS_Enum* GetPointer()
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
            // With exceptions off this only traces and returns, so callers continue after it.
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
            // Compares the short type name, so any exception type named SEHException matches, not
            // just the one in System.Runtime.InteropServices.
            if (0 == String.Compare(_name, "SEHException"))
            {
                // Trace an error message for this special exception.
                string _traceMessage = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
                SmapiTracer.TraceOut(TraceLevel.Error, _traceMessage);

                if (Configuration.UsingExceptions)
                {
                    // The original exception is not attached as the inner exception.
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
            // Frame 1 is the caller of this method, so its name becomes SourceMethod; inlining can
            // change which frame that is.
            StackFrame _stackFrame = new StackFrame(1, false);
            e.SourceMethod = _stackFrame.GetMethod().Name;
        }


		/// <summary>
		/// If UsingExceptions is 'true' a C# Exception is thrown otherwise an error value is returned.
        /// Between those states a trace message is generated/debugged.
		/// </summary>
        protected virtual ScommHResult HandleException(Exception e)
        {
            // NoException carries a result code, not a failure, so its HResult goes back untraced.
            if (e is NoException)
            {
                return (e as NoException).HResult;
            }

            string _className = GetType().Name;

            if (Configuration.UsingExceptions)
            {
                // A disposed wrapper turns any failure into ObjectDisposedException, whatever the
                // original cause.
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

            // With exceptions off, every real failure collapses to EN_FAIL and the original code
            // is lost.
            return ScommHResult.EN_FAIL;
        }


        /// <summary>
        /// Main Dispose function, releases the native object.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // true means an explicit Dispose call; false means the finalizer, where only the
            // native release is done.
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
        /// Implementing this function IDisposable is implemented.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

		
        /// <summary>
        /// A null pointer is accepted and yields an object already marked disposed.
        /// </summary>
        public unsafe NativeEnumBase(ICS_Enum* nativeInterface)
        {
            _nativeInterface = nativeInterface;

            // Used to test ObjectDisposedException and trace functions.
            _disposed = (IntPtr.Zero == (IntPtr)(nativeInterface));
        }
	}


    /// <summary>
    /// Base class for wrapper objects around native enum interfaces.
    /// </summary>
	internal class EnumObjectBase : NativeEnumBase, ICBaseInterface
	{
		public virtual string ClassType() { return GetType().Name; }
        private void Dispose_OnInvoke([MarshalAs(UnmanagedType.U1)] bool disposing) 
        {
        }

        private void Finalize_OnInvoke() 
        {
        }


        /// <summary>
        /// The finally blocks make sure the base release runs even if the local hook throws.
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


        public unsafe EnumObjectBase(ICS_Enum* nativeInterface) : base(nativeInterface)
        {
        }
	}
}
