/*
 * Wraps a native default-ECU interface pointer and sends both explicit disposal and finalization
 * into Release, which derived classes override to drop the pointer. The _disposed flag drives the
 * error paths: AssertNotDisposed and HandleException check it to report use after disposal. They
 * trace only, or they also throw when Configuration.UsingExceptions is true.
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
	/// Owns the native ECU interface and releases it on disposal or finalization.
	/// </summary>
	internal partial class EcuHandleBase : IDisposable
	{
		protected unsafe ICS_DefaultECU * _nativeInterface;
		protected bool _disposed;

		public unsafe EcuHandleBase(ICS_DefaultECU * nativeInterface)
		{
			_nativeInterface = nativeInterface;
			// A null pointer marks the object disposed from the start, so later calls report use
			// of a disposed object.
			_disposed = (nativeInterface == null);

			return;
		}

		~EcuHandleBase()
		{
			Dispose(false);

			return;
		}

		/// <summary>
		/// Finalization is suppressed after Release so the finalizer does not run Release again.
		/// The Release in CDefaultEcu sets _disposed under a lock and clears the pointer only on
		/// its first call.
		/// </summary>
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

		public virtual void SetDisposed()
		{
			string methodName = this.GetType().Name + "::SetDisposed.";
			SmapiTracer.TraceOut(TraceLevel.Verbose, methodName);

			Release();

			return;
		}

		public virtual unsafe ICS_DefaultECU * GetPointer()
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

			// The match is on the exact type name, so only SEHException itself triggers the
			// missing-library report, not types derived from it.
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
			// Frame 1 is the method that called ResetSourceMethod, so that caller's name becomes
			// the exception's source.
			StackFrame stackFrame = new StackFrame(1, false);
			exception.SourceMethod = stackFrame.GetMethod().Name;

			return;
		}

		/// <summary>
		/// A NoException passes its HResult through untouched. Otherwise, with exceptions on, the
		/// result is an ObjectDisposedException when disposed or an HResultException wrapping the
		/// input. With exceptions off, the error is traced and EN_FAIL returned.
		/// </summary>
		protected virtual ScommHResult HandleException(Exception exception)
		{
			NoException noException = exception as NoException;
			if (noException != null)
			{
				return noException.HResult;
			}

			string typeName = this.GetType().Name;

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
	} //End of class EcuHandleBase.
} //End of namespace Smapi.
