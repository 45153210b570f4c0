/*
 * Cleanup and error reporting for a native handle: disposal, finalization and SetDisposed all
 * route through Release. The assertion and HandleException helpers trace errors through
 * SmapiTracer, then throw or carry on according to Configuration.UsingExceptions, so callers must
 * cope with both thrown exceptions and a returned ScommHResult.EN_FAIL.
 */
namespace Smapi
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Runtime.InteropServices;
	using Smapi.Errors;
	using Smapi.Utils;

	internal partial class NativeSopsHandle : IDisposable
	{
		#region Cleanup

		private void DisposeResources()
		{
			string Msg = this.GetType().Name + "::Dispose.";
			SmapiTracer.TraceOut(TraceLevel.Verbose, Msg);

			Release();

			// Suppressing finalization after Release stops the finalizer from running Release a
			// second time on an object that is already disposed.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// distructor
		/// </summary>
		private void FinalizeResources()
		{
			string Msg = this.GetType().Name + "::Finalize.";
			SmapiTracer.TraceOut(TraceLevel.Verbose, Msg);

			Release();
		}

		#endregion

#region Public Methods

        public virtual void SetDisposed()
        {
    	    string Msg = this.GetType().Name + "::SetDisposed.";
            SmapiTracer.TraceOut(TraceLevel.Verbose, Msg);
            
            // Unlike DisposeResources, finalization is not suppressed here, so the finalizer may
            // still run Release later.
            Release();
        }

#endregion        
#region Protected Stuff

        /// <summary>
        /// Asserts the object is not disposed.
        /// </summary>
        protected virtual void AssertNotDisposed(Exception e)
		{
			if (_disposed)
			{
				string ObjName = this.GetType().Name;

				string Msg = @"Using disposed {0} object.";
				SmapiTracer.TraceOut(TraceLevel.Error, Msg, ObjName);

				// With exceptions off, use of a disposed object is only traced and execution
				// continues.
				if (true == Configuration.UsingExceptions)
				{
					throw new ObjectDisposedException("Inner object is null (disposed) in " + ObjName
                        + " object.", e);
				}
			}
		}

        /// <summary>
        /// Asserts scomm is existing, else gives detailed info in SmapiTrace.
        /// </summary>
        protected virtual void AssertScommExisting(Exception e)
        {
            string MsgError = string.Empty;
            string ExceptionName = e.GetType().Name;
            // Compares the exact type name, so an exception whose runtime type is a subclass of
            // SEHException does not match.
            if (0 == string.Compare(ExceptionName, "SEHException"))
            {
                MsgError = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
                SmapiTracer.TraceOut(TraceLevel.Error, MsgError);

                if (Configuration.UsingExceptions == true)
                {
                    throw new FileNotFoundException("SCOMM_APP.dll is missing.");
                }
            }
        }

		/// <summary>
		/// Handles the exception.
		/// </summary>
		/// <returns></returns>
		protected virtual ScommHResult HandleException(Exception e)
		{
			// A NoException carries a result rather than an error, so its HResult is returned
			// unchanged and nothing is traced.
			if (e is NoException)
			{
				return ((NoException)e).HResult;
			}

			string SourceName	= this.GetType().Name;
		
			if (true == Configuration.UsingExceptions) 
			{
				if (_disposed)
				{
					string Msg = @"Using disposed {0} object.";
					SmapiTracer.TraceOut(TraceLevel.Error, Msg, SourceName);
					throw new ObjectDisposedException("Inner object is null (disposed) in " + SourceName 
                        + " object.", e);
				}
				else
				{
					string Msg = e.Message;
					SmapiTracer.TraceOut(TraceLevel.Error, Msg);

					throw new HResultException(e);
				}

			}
			else
			{
				if (_disposed)
				{
					string Msg = @"Using disposed {0} object.";
					SmapiTracer.TraceOut(TraceLevel.Error, Msg, SourceName);
				}
				else
				{
                    string Msg = e.Message;
                    SmapiTracer.TraceOut(TraceLevel.Error, Msg);
				}
				// With exceptions off, every exception other than NoException ends here as
				// EN_FAIL, whether the object is disposed or not.
				return ScommHResult.EN_FAIL;
			}
		}
        
#endregion        
    }
}
