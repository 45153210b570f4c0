using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Smapi.Utils;

namespace Smapi
{
    /// <summary>
    /// Base class for .NET classes that need to access native user data block objects. 
    /// 
    /// If UsingExceptions is 'true' a C# Exception is thrown otherwise an error value is returned.
    /// </summary>
	internal partial class NativeBlockBase : IDisposable
	{
		/// <summary>
		/// Owned native user data block pointer; null at construction marks the wrapper as
		/// disposed.
		/// </summary>
		protected unsafe ICS_UserDataBlock* _nativeInterface; //pointer to the native object

        /// <summary>
        /// Only the constructor sets this, from a null pointer.
        /// </summary>
        protected bool _disposed; //True if disposable has been called.


        /// <summary>
        /// Releases the native object when disposing.
        /// </summary>
        private void Dispose_OnInvoke([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            string _traceMessage = GetType().Name + "::Dispose.";
            SmapiTracer.TraceOut(TraceLevel.Verbose, _traceMessage);

            // The pointer is not cleared, so a repeated Dispose calls Release again.
            Release();

            // Repeated by Dispose(); calling it twice is harmless.
            System.GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Releases the native object when finalizing.
        /// </summary>
        private void Finalize_OnInvoke()
        {
            string _traceMessage = GetType().Name + "::Finalize.";
            SmapiTracer.TraceOut(TraceLevel.Verbose, _traceMessage);

            // Runs on the finalizer thread; other managed objects may already be finalized.
            Release();
        }


        /// <summary>
        /// Override this function in any class that needs special handling.
        /// </summary>
        public virtual void SetDisposed()
        {
            string _traceMessage = GetType().Name + "::SetDisposed.";
            SmapiTracer.TraceOut(TraceLevel.Verbose, _traceMessage);

            // Releases without suppressing finalization, so the finalizer may still call Release.
            Release();
        }


        /// <summary>
        /// Returns the native pointer.
        /// </summary>
        public virtual unsafe ICS_UserDataBlock* GetPointer()
        {
            return _nativeInterface;
        }


        /// <summary>
        /// Checks if '_disposed == true', traces a message
        /// and throws an ObjectDisposedException wrapping the given exception.
        /// </summary>
        protected virtual void AssertNotDisposed(Exception e)
        {
            // With exceptions off, only a trace is written and control returns to the caller.
            if (_disposed)
            {
                string _className = GetType().Name;

                string _traceMessage = "Using disposed {0} object.";
                SmapiTracer.TraceOut(TraceLevel.Error, _traceMessage, _className);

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
            // The check is name-based, so a differently named native failure is not reported as a
            // missing DLL.
            if (0 == String.Compare(_name, "SEHException"))
            {
                // Trace an error message for this special exception.
                string _traceMessage = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
                SmapiTracer.TraceOut(TraceLevel.Error, _traceMessage);

                if (Configuration.UsingExceptions)
                {
                    // The original exception is not kept as the inner exception.
                    throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
                }
            }
        }


        /// <summary>
        /// Calculate the source method by using a StackFrame.
        /// </summary>
        protected virtual void ResetSourceMethod(Smapi.Errors.HResultException e)
        {
            // Frame 1 is the calling method; inlining can change which name is recorded.
            StackFrame _stackFrame = new StackFrame(1, false);
            e.SourceMethod = _stackFrame.GetMethod().Name;
        }


		/// <summary>
		/// If UsingExceptions is 'true' a C# Exception is thrown otherwise an error value is returned.
        /// Between those states a trace message is generated/debugged.
		/// </summary>
        protected virtual Smapi.Errors.ScommHResult HandleException(Exception e)
        {
            // NoException passes its result through untraced.
            if (e is Smapi.Errors.NoException)
            {
                return (e as Smapi.Errors.NoException).HResult;
            }

            string _className = GetType().Name;

            if (Configuration.UsingExceptions)
            {
                // A disposed object reports ObjectDisposedException instead of the original
                // failure.
                if (_disposed)
                {
                    string _traceMessage1 = "Using disposed {0} object.";
                    SmapiTracer.TraceOut(TraceLevel.Error, _traceMessage1, _className);

                    throw new ObjectDisposedException("Inner object is null (disposed) in " + _className + " object.", e);
                }

                string _traceMessage2 = e.Message;
                SmapiTracer.TraceOut(TraceLevel.Error, _traceMessage2);

				throw new Smapi.Errors.HResultException(e);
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

            // In return-code mode the specific failure code is replaced by EN_FAIL.
            return Smapi.Errors.ScommHResult.EN_FAIL;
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
        /// Implementing IDisposable.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

		
        /// <summary>
        /// A null pointer produces an object already flagged as disposed.
        /// </summary>
        public unsafe NativeBlockBase(ICS_UserDataBlock* nativeInterface)
        {
            _nativeInterface = nativeInterface;

            // Used to test ObjectDisposedException and trace functions.
            _disposed = (IntPtr.Zero == (IntPtr)(nativeInterface));
        }
	}


    /// <summary>
    /// Base class for wrapper objects around native user data block interfaces.
    /// </summary>
	internal class BlockObjectBase : NativeBlockBase, ICBaseInterface
	{
		public virtual string ClassType() { return GetType().Name; }
        private void Dispose_OnInvoke([MarshalAs(UnmanagedType.U1)] bool disposing) 
        {
        }

        private void Finalize_OnInvoke() 
        {
        }


        /// <summary>
        /// Base release runs in finally, so it happens even if the hook throws.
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


        public unsafe BlockObjectBase(ICS_UserDataBlock* nativeInterface) : base(nativeInterface)
        {
        }
	}
}
