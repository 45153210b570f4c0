using System;               // exception types and logging
using System.Diagnostics;   // logging
using System.Runtime.InteropServices;
using Smapi.Errors;         // error objects and exception types
using Smapi.Utils;          // tracing area and smapi tracer


namespace Smapi
{
    /// <summary>
    /// Base class for command access COM interface communication (inner
    /// only) objects.
    /// </summary>
    ///
    internal partial class NativeHandle : IDisposable
    {
        #region Protected data members
        /// <summary>
        /// Pointer to native interface.
        /// </summary>
        /// <note>Derived classes must be able to read the pointer but 
        /// shall not change it.</note>
        protected unsafe ICS_NetworkVCI* _nativeInterface;
        #endregion // protected data members


        #region private data members
        /// <summary>
        /// Object is disposed.
        /// </summary>
        protected bool _disposed;
        #endregion // private data members


        #region IDisposable Methods
        /// <summary>
        /// Release external resources.
        /// </summary>
        ///
        private void MyDispose()
        {
            string methodInfo = null;
            methodInfo = String.Concat( this.GetType().Name,
                                        "::Dispose.");
            SmapiTracer.TraceOut( TraceLevel.Verbose,
                                  methodInfo);

            // Release() runs here, before SuppressFinalize, so if Release() throws the finalizer
            // stays registered and can still release the native interface later.
            this.Release();
            GC.SuppressFinalize( this );
        }


        /// <summary>
        /// Release external resources.
        /// </summary>
        ///
        private void MyFinalize()
        {
            // Runs on the finalizer thread, so only Release() is called here and SuppressFinalize
            // is not, because finalization is already under way.
            string methodInfo = null;
            methodInfo = String.Concat( this.GetType().Name,
                                        "::Finalize.");
            SmapiTracer.TraceOut( TraceLevel.Verbose,
                                  methodInfo);
            
            //
            // Must use Release() instead of Dispose() here; as per the code
            // analysis results - "Finalizers should call Dispose( false ) and
            // then call SuppressFinalize( this ) to indicate that no further
            // finalization is required"
            // The C# equivalent to the C++ destructor is the Finalizer.
            //
            this.Release();
        }


        /// <summary>
        /// Release external resources as would normally be done in the 
        /// Dispose()-method.
        /// </summary>
        ///
        public virtual void SetDisposed()
        {
            // Releases the native interface without suppressing finalization, so the finalizer can
            // still run and call Release() again later.
            string methodInfo = null;
            methodInfo = String.Concat( this.GetType().Name,
                                        "::SetDisposed.");
            SmapiTracer.TraceOut( TraceLevel.Verbose,
                                  methodInfo);

            //
            // Normally the Release is not done from this function. It is done
            // when the application calls Dispose or the destructor is called.
            //
            this.Release();
        }
        #endregion // IDisposable Methods


        #region protected methods
        /// <summary>
        /// Returns the pointer to the contained native interface.
        /// </summary>
        /// <returns>
        /// The pointer, null if object is not properly initiated.
        /// </returns>
        /// <note>
        /// Use with care! Clients cannot know if the pointer is valid during
        /// the complete function call so it might be unvalidated inside it.
        /// </note>
        ///
        public virtual unsafe ICS_NetworkVCI* GetPointer()
        {
            return _nativeInterface;
        }


        /// <summary>
        /// Throw an exception if object is disposed.
        /// </summary>
        /// <param name="e">
        /// The exception that ended up in the handler.
        /// </param>
        /// <exception cref="System.ObjectDisposedException">
        /// If disposed and trace configured for exceptions.
        /// </exception>
        ///
        protected virtual void AssertNotDisposed( Exception e )
        {
            // Only checks the flag. When exceptions are not configured it traces and returns, so
            // the caller goes on with a pointer that may already be released.
            if ( _disposed )
            {
                string locTypeName = this.GetType().Name;

                SmapiTracer.TraceOut(
                    TraceLevel.Error,
                    "Using disposed {0} object.",
                    locTypeName);

                // The passed-in exception becomes the inner exception, so the original native
                // failure stays visible under the ObjectDisposedException.
                if ( Configuration.UsingExceptions == true )
                {
                    string exceptionMsg =
                        "Inner object is null (disposed) in "
                             + locTypeName + " object.";
                    throw new ObjectDisposedException(
                        exceptionMsg, e );
                }
            }
        }


        /// <summary>
        /// Checks to see if we caught a System.Runtime.InteropServices.SEHException
        /// exception when trying to call a method in the native interface.
        /// </summary>
        /// <param name="e">
        /// The exception to test. (Because C# protects us from structured exception handling)
        /// </param>
        /// <exception cref="global::System.IO.FileNotFoundException">
        /// If parameter e can be translated to an FileNotFoundException i.e.
        /// the SCOMM_APP.dll is missing in the application folder and 
        /// configuration is set of using .NET exceptions.
        /// </exception>
        ///
        protected virtual void AssertScommExisting( Exception e )
        {
            //
            // Try to get exception info to trace configured output.
            //
            string exceptionMessage = String.Empty;
            string traceLine        = null;
            
            //
            // Check exception and throw if so configured.
            //
            string exceptionType = e.GetType().Name;
            // The type is matched by its simple name, so any exception class named SEHException
            // counts, and every other exception type passes through silently.
            if( 0 == String.Compare(exceptionType, "SEHException") )
            {
                traceLine = "Unrecognized exception: SCOMM_APP.dll is probably missing!";

                SmapiTracer.TraceOut( TraceLevel.Error, traceLine );

                if( Configuration.UsingExceptions == true )
                {
                    // The original SEHException is not attached as the inner exception, so only
                    // the trace line keeps its details.
                    throw new global::System.IO.FileNotFoundException(
                        "SCOMM_APP.dll is missing.");
                }
            }
        }


        /// <summary>
        /// Resets the source method to the method that called this function.
        /// </summary>
        /// <param name="e">
        /// The exception to be updated.
        /// </param>
        ///
        protected virtual void ResetSourceMethod(
            HResultException e )
        {
            // Frame 1 is the method that called ResetSourceMethod. Inlining by the JIT can shift
            // which method that frame names.
            StackFrame locFrame = new StackFrame( 1 ); // for calling method
            e.SourceMethod = locFrame.GetMethod().Name;
        }


        /// <summary>
        /// Handle received exceptions and translate them to HRESULTs or 
        /// HResultException if so configured.
        /// </summary>
        /// <param name="e">
        /// The exception that ended up in the handler.
        /// </param>
        /// <exception cref="global::Smapi.Errors.HResultException">
        /// If parameter e cannot be translated to an HRESULT and 
        /// configuration is set of using .NET exceptions.
        /// </exception>
        /// 
        protected virtual ScommHResult HandleException(
            global::System.Exception e )
        {
            //
            // Try to get exception info to trace configured output.
            //
            string                      exceptionMessage   = String.Empty;
            string                      traceLine          = null;
            string                      locTypeName        = this.GetType().Name;

            // A NoException carries a result and not a failure, so its HResult is returned as is,
            // before any disposed check or tracing.
            NoException noExcep = e as NoException;
            if( noExcep != null )
            {
                return noExcep.HResult;
            }

            // With exceptions configured this branch always throws, so the code below only runs
            // when results are reported as HRESULTs.
            if ( Configuration.UsingExceptions == true )
            {
                // A disposed object is reported before the actual message, because the failure
                // most likely comes from the released native pointer.
                if ( _disposed == true )
                {
                    SmapiTracer.TraceOut(
                        TraceLevel.Error,
                        "Using disposed {0} object.",
                        locTypeName);

                    throw new ObjectDisposedException(
                        "Inner object is null (disposed) in " + locTypeName +
                         " object.", e );
                }
                else
                {
                    exceptionMessage    = e.Message;
                    traceLine           = exceptionMessage;
                        
                    SmapiTracer.TraceOut( TraceLevel.Error, traceLine);

                    throw new HResultException( e );
                }
            }

            if ( _disposed == true )
            {
                SmapiTracer.TraceOut( TraceLevel.Error, "Using disposed {0} object.",
                                     locTypeName);
            }
            else
            {
                exceptionMessage    = e.Message;
                traceLine           = exceptionMessage;

                SmapiTracer.TraceOut( TraceLevel.Error, traceLine);
            }
            
            // Every failure that is not a NoException collapses to EN_FAIL when exceptions are
            // off, so the specific cause is only in the trace.
            return ScommHResult.EN_FAIL;
        }

        
        /// <summary>
        /// Cleanup/finalize method
        /// </summary>
        /// <param name="disposing">
        /// 'true'  To release managed resources first and then all disposable (MyResource)
        ///          object methods
        /// 'false' If called from finalize, this will release only unmanaged (native) 
        ///          resources. The object wont be aware if its contained object is disposed or not
        ///                                                                     
        /// </param>
        /// <note>
        /// Called from 'Dispose()' and object 'Finalizer'.
        /// </note>
        ///                                                                     
        protected virtual void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
        {
            // The true path also calls GC.SuppressFinalize inside MyDispose, and the public
            // Dispose() calls it again; calling it twice is harmless.
            if ( disposing == true )
            {
                MyDispose();
            }
            else
            {
                MyFinalize();
            }
        }


        /// <summary>
        /// Public Dispose() estimates that managed resources must be released.
        /// Default Dispose() implementation.
        /// </summary>
        ///                                                                  
        public void Dispose()
        {
            // Dispose(true) is virtual, so derived overrides run their own cleanup first and then
            // chain down to this class through base.Dispose.
            Dispose( true );
            System.GC.SuppressFinalize( this );
        }
        #endregion // protected methods


        #region Constructor and Destructor methods.
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nativeInterface">
        /// Pointer to object in native interface.
        /// </param>
        ///
		public unsafe NativeHandle( ICS_NetworkVCI* nativeInterface )
        {
            _nativeInterface = nativeInterface;
            // A null pointer marks the object as disposed from the start, so the disposed checks
            // report it as a disposed object and not as a native failure.
            _disposed = (IntPtr)nativeInterface == IntPtr.Zero;
        }
        #endregion // Constructor and Destructor methods.
    } // class NativeHandle
} // namespace Smapi
