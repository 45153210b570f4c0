/*
 * Handles NativeFpHandle teardown and maps exceptions from native calls to results. Dispose,
 * finalize and SetDisposed each trace at Verbose and then go through Release, which sets _disposed
 * and clears _nativeInterface under a lock on the instance. The remaining helpers use _disposed
 * together with Configuration.UsingExceptions to choose between throwing and only tracing.
 */
using System;
using System.Runtime.InteropServices;
using Smapi.Utils;
using Smapi.Errors;

namespace Smapi
{
	internal partial class NativeFpHandle
		: IDisposable
	{
		#region IDispose

		private void DisposeTraced()
		{
			String position = base.GetType().Name + "::Dispose.";
			SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Verbose, position);
			Release(); // dispose
			// Release is done at this point, so the finalizer is suppressed for this object.
			GC.SuppressFinalize(this);
		}

		#endregion

		private void FinalizeTraced()
		{
			String position = base.GetType().Name + "::Finalize.";
			SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Verbose, position);
			Release();
		}

		public virtual void SetDisposed()
		{
			String position = base.GetType().Name + "::SetDisposed.";
			SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Verbose, position);
			Release();
		}

		protected virtual unsafe void Release()
		{
			// Serialises Release across threads by locking the instance; Enter comes before the
			// try, so Exit in the finally always matches a taken lock.
			System.Threading.Monitor.Enter(this);
			try
			{
				if (false == _disposed)
				{
					String position = base.GetType().Name + "::Release.";
					SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Info, position);
				}
			}
			catch (Exception error)
			{
				object[] args = { error.Message };
				String position = base.GetType().Name + "::Release: {0}.";
				SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Warning, position, args);
			}
			finally
			{
				// Reached even when tracing fails, so the disposed state is always recorded; later
				// calls skip the Info trace but set the same values again.
				_disposed = true;
				_nativeInterface = null;
				// releases the lock of this region
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// e only becomes the inner exception; when UsingExceptions is false, a disposed object is
		/// logged and the call simply returns.
		/// </summary>
		public virtual void AssertNotDisposed(Exception e)
		{
			if (true == (_disposed))
			{
				String position = base.GetType().Name;
				object[] args = {position};
				String format = "Using disposed {0} object.";
				SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, format, args);
				if (true == (Configuration.UsingExceptions))
				{
					throw new ObjectDisposedException("Inner object is null (disposed) in " + position + " object.", e);
				}
			}
		}

		protected virtual void AssertScommExisting(Exception e)
		{
			String message = string.Empty;
			String type = e.GetType().Name;
			// Only the simple type name is compared, so any exception called SEHException matches;
			// every other exception is ignored here.
			if (0 == String.Compare(type, "SEHException"))
			{
				message = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
				SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, message);
				if (true == (Configuration.UsingExceptions))
				{
					throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
				}
			}
		}

		protected virtual ScommHResult HandleException(Exception e)
		{
			// NoException is handled first: its HResult goes straight back to the caller, with no
			// disposed check or trace.
			if (e is NoException)
			{
				return (((NoException)e).HResult);
			}

			String position = base.GetType().Name;
			// With exceptions enabled this path always throws: ObjectDisposedException if
			// disposed, else an HResultException around e.
			if (true == (Configuration.UsingExceptions))
			{
				if (true == (_disposed))
				{
					object[] t = {position};
					String format = "Using disposed {0} object.";
					SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, format, t);
					throw new ObjectDisposedException("Inner object is null (disposed) in " + position + " object.", e);
				}

				String message = e.Message;
				SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, message);
					throw new HResultException(e);
			}
			else
			{
				// With exceptions disabled nothing is thrown; one of two traces is written, and
				// the result is always EN_FAIL.
				if (true == (_disposed))
				{
					object[] t = { position };
					String format = "Using disposed {0} object.";
					SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, format, t);
				}
				else
				{
					String message = e.Message;
					SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, message);
				}
				return ScommHResult.EN_FAIL;
			}
		}
	}
}
