/*
 * Handles NativeEcuHandle teardown and turns exceptions from native calls into results. The
 * dispose, finalize and SetDisposed paths each log a Verbose trace and then call Release, which
 * marks the object disposed and drops _nativeInterface. The assert helpers and HandleException
 * read _disposed and Configuration.UsingExceptions to decide whether to throw or only trace.
 */
using System;
using System.Runtime.InteropServices;
using Smapi.Utils;
using Smapi.Errors;

namespace Smapi
{
	internal partial class NativeEcuHandle
		: IDisposable
	{
		#region IDispose

		private void DisposeTraced()
		{
			String position = base.GetType().Name + "::Dispose.";
			SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Verbose, position);
			Release(); // dispose
			// Release has already run, so the runtime can skip this object's finalizer.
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
			// Locks on the instance so concurrent Release calls run one at a time; Enter sits
			// outside the try, so the finally only exits a lock that was actually taken.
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
				// This runs even if tracing throws, so the object always ends up disposed; repeat
				// calls skip the Info trace but reset both fields again.
				_disposed = true;
				_nativeInterface = null;
				// releases the lock of this region
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// e is used only as the inner exception; with UsingExceptions off, a disposed object is
		/// logged and the call returns normally.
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
			// Matches on the simple type name only, so any exception named SEHException qualifies;
			// all others pass through with no trace or throw.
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
			// A NoException short-circuits: its HResult is returned before any disposed check or
			// trace.
			if (e is NoException)
			{
				return (((NoException)e).HResult);
			}

			String position = base.GetType().Name;
			// In this branch the method never returns: it throws ObjectDisposedException when
			// disposed, otherwise an HResultException wrapping e.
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
				// Without exceptions both cases are only traced, and the caller always gets
				// EN_FAIL.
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
