using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using Smapi.Utils;

namespace Smapi
{
    /// <summary>
    /// Base class for .NET classes that need to access native user data objects. 
    /// 
    /// If UsingExceptions is 'true' a C# Exception is thrown otherwise an error value is returned.
    /// </summary>
	internal partial class NativeUserDataBase : IDisposable
	{
		/// <summary>
		/// Owned native user data pointer; null at construction marks the wrapper as disposed.
		/// </summary>
		protected unsafe ICS_UserData* _nativeInterface; //pointer to the native object

        /// <summary>
        /// Set only by the constructor for a null pointer; releasing does not set it.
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

            // The pointer stays non-null after Release, so later calls reach a released native
            // object.
            Release();

            // Dispose() suppresses finalization again after this; repeating it has no effect.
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

            // Called from the finalizer thread; Release must not touch other finalizable managed
            // objects.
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

            // Releases the native object but leaves _disposed and finalization unchanged.
            Release();
        }


        /// <summary>
        /// Returns the native pointer.
        /// </summary>
        public virtual unsafe ICS_UserData* GetPointer()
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
            // With exceptions off this only traces, and execution continues in the caller.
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
            // Matches on the short type name only, so the check depends on the name SEHException.
            if (0 == String.Compare(_name, "SEHException"))
            {
                // Trace an error message for this special exception.
                string _traceMessage = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
                SmapiTracer.TraceOut(TraceLevel.Error, _traceMessage);

                if (Configuration.UsingExceptions)
                {
                    // The triggering exception is dropped, not wrapped as the inner exception.
                    throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
                }
            }
        }


        /// <summary>
        /// Calculate the source method by using a StackFrame.
        /// This is in many cases the same as the attribute <see cref="Smapi.Errors.HResultException.SourceMethod"/>.
        /// </summary>
        protected virtual void ResetSourceMethod(Smapi.Errors.HResultException e)
        {
            // Frame 1 names the method that called ResetSourceMethod; JIT inlining may shift it.
            StackFrame _stackFrame = new StackFrame(1, false);
            e.SourceMethod = _stackFrame.GetMethod().Name;
        }


		/// <summary>
		/// If UsingExceptions is 'true' a C# Exception is thrown otherwise an error value is returned.
        /// Between those states a trace message is generated/debugged.
		/// </summary>
        protected virtual Smapi.Errors.ScommHResult HandleException(Exception e)
        {
            // NoException is a success carrier; its HResult is returned without tracing.
            if (e is Smapi.Errors.NoException)
            {
                return (e as Smapi.Errors.NoException).HResult;
            }

            string _className = GetType().Name;

            if (Configuration.UsingExceptions)
            {
                // When disposed, ObjectDisposedException replaces any other failure.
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

            // In return-code mode all real failures come back as EN_FAIL.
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
        /// A null pointer is allowed and gives an object that reports itself as disposed.
        /// </summary>
        public unsafe NativeUserDataBase(ICS_UserData* nativeInterface)
        {
            _nativeInterface = nativeInterface;

            // Used to test ObjectDisposedException and trace functions.
            _disposed = (IntPtr.Zero == (IntPtr)(nativeInterface));
        }
	}


    /// <summary>
    /// Base class for wrapper objects around native user data interfaces.
    /// </summary>
	internal class UserDataObjectBase : NativeUserDataBase, ICBaseInterface
	{
		public virtual string ClassType() { return GetType().Name; }
        private void Dispose_OnInvoke([MarshalAs(UnmanagedType.U1)] bool disposing) 
        {
        }

        private void Finalize_OnInvoke() 
        {
        }


        /// <summary>
        /// finally makes the base release run even when the derived hook throws.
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


        public unsafe UserDataObjectBase(ICS_UserData* nativeInterface) : base(nativeInterface)
        {
        }
	}
}
