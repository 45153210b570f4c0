/*
 * Keeps a native error-information interface pointer together with a _disposed flag. Dispose() and
 * the finalizer both go through Dispose(bool) to Release. Caught exceptions become traces, thrown
 * exceptions or an EN_FAIL result, depending on Configuration.UsingExceptions and on whether the
 * object is already disposed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

using Smapi.Errors;
using Smapi.Utils;

namespace Smapi
{
	/// <summary>
	/// Owns the native error information interface and releases it on disposal or finalization.
	/// </summary>
	internal partial class ErrorInfoHandleBase : IDisposable
	{
		protected unsafe ICS_ErrorInfo * _nativeInterface;
		protected bool _disposed;

		public unsafe ErrorInfoHandleBase(ICS_ErrorInfo * nativeInterface)
		{
			_nativeInterface = nativeInterface;
			// Constructing with a null pointer yields an object already counted as disposed.
			_disposed = (nativeInterface == null);

			return;
		}

		/// <summary>
		/// Runs only when Dispose() was not called, since both disposal paths suppress
		/// finalization; it passes false so ReleaseOnFinalize is chosen.
		/// </summary>
		~ErrorInfoHandleBase()
		{
			Dispose(false);

			return;
		}

		private void ReleaseOnDispose()
		{
			string methodName = this.GetType().Name + "::Dispose.";
			SmapiTracer.TraceOut(TraceLevel.Verbose, methodName);

			Release();

			GC.SuppressFinalize(this);

			return;
		}

		private void ReleaseOnFinalize()
		{
			string methodName = this.GetType().Name + "::Finalize.";
			SmapiTracer.TraceOut(TraceLevel.Verbose, methodName);

			Release();

			return;
		}

		/// <summary>
		/// Lets the owner mark the wrapper released from outside, using the same Release call as
		/// disposal but without suppressing finalization.
		/// </summary>
		public virtual void SetDisposed()
		{
			string methodName = this.GetType().Name + "::SetDisposed.";
			SmapiTracer.TraceOut(TraceLevel.Verbose, methodName);

			Release();

			return;
		}

		public virtual unsafe ICS_ErrorInfo * GetPointer()
		{
			return _nativeInterface;
		}

		protected virtual void AssertNotDisposed(Exception exception)
		{
			if (_disposed == true)
			{
				string typeName = this.GetType().Name;
				string format = "Using disposed {0} object.";
				SmapiTracer.TraceOut(TraceLevel.Error, format, typeName);

				// Without exceptions enabled, the disposed state is only traced and the caller
				// continues.
				if (Configuration.UsingExceptions == true)
				{
					throw new ObjectDisposedException("Inner object is null (disposed) in " + typeName + " object.", exception);
				}
			}

			return;
		}

		protected virtual void AssertScommExisting(Exception exception)
		{
			string message;
			string exceptionTypeName = exception.GetType().Name;

			// Only an exception whose type is named exactly SEHException is taken as a sign that
			// the native library is missing; any other exception returns without action.
			if (string.Compare(exceptionTypeName, "SEHException") == 0)
			{
				message = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
				SmapiTracer.TraceOut(TraceLevel.Error, message);

				if (Configuration.UsingExceptions == true)
				{
					throw new FileNotFoundException("SCOMM_APP.dll is missing.");
				}
			}

			return;
		}

		protected virtual void ResetSourceMethod(HResultException exception)
		{
			StackFrame stackFrame = new StackFrame(1, false);
			exception.SourceMethod = stackFrame.GetMethod().Name;

			return;
		}

		protected virtual ScommHResult HandleException(Exception exception)
		{
			NoException noException = exception as NoException;
			if (noException != null)
			{
				return noException.HResult;
			}

			string typeName = this.GetType().Name;

			// In exception mode this method never returns normally for a non-NoException input;
			// only the non-exception mode reaches the EN_FAIL return.
			if (Configuration.UsingExceptions == true)
			{
				if (_disposed == true)
				{
					string format = "Using disposed {0} object.";
					SmapiTracer.TraceOut(TraceLevel.Error, format, typeName);
					throw new ObjectDisposedException("Inner object is null (disposed) in " + typeName + " object.", exception);
				}

				SmapiTracer.TraceOut(TraceLevel.Error, exception.Message);
				throw new HResultException(exception);
			}

			if (_disposed == true)
			{
				SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", typeName);
			}
			else
			{
				SmapiTracer.TraceOut(TraceLevel.Error, exception.Message);
			}

			return ScommHResult.EN_FAIL;
		}

		/// <summary>
		/// The value true comes from Dispose() and also suppresses finalization inside
		/// ReleaseOnDispose; false comes from the finalizer.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing == true)
			{
				ReleaseOnDispose();
			}
			else
			{
				ReleaseOnFinalize();
			}

			return;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);

			return;
		}
	} //End of class ErrorInfoHandleBase.
} //End of namespace Smapi.
