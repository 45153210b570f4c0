/*
 * Owns a native handler pointer and gives subclasses shared disposal, disposed-state checks and
 * exception translation. An object built with a null pointer starts out disposed. Dispose, the
 * finalize path and SetDisposed each write a trace and then call Release. HandleException turns a
 * caught exception into either a returned ScommHResult or a thrown exception, depending on
 * Configuration.UsingExceptions.
 */
using System;
using System.Diagnostics;
using Smapi.Errors;
using Smapi.Utils;

namespace Smapi
{
	internal unsafe partial class NativeObjectBase : IDisposable
	{
		protected ICS_SCOMMConfigurationHandler* _nativeInterface;
		protected bool _disposed;

		public NativeObjectBase(ICS_SCOMMConfigurationHandler* nativeInterface)
		{
			_nativeInterface = nativeInterface;
			// A null pointer marks the object disposed from the start, so the assert and the
			// exception handler treat it as unusable.
			_disposed = nativeInterface == null;
		}

		/// <summary>
		/// The disposing flag only changes the trace text and whether finalization is suppressed;
		/// both branches release.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				String callingMethod = String.Concat(this.GetType().Name, "::Dispose.");
				SmapiTracer.TraceOut(TraceLevel.Verbose, callingMethod);
				Release();
				GC.SuppressFinalize(this);
			}
			else
			{
				String callingMethod = String.Concat(this.GetType().Name, "::Finalize.");
				SmapiTracer.TraceOut(TraceLevel.Verbose, callingMethod);
				Release();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public virtual void SetDisposed()
		{
			String callingMethod = String.Concat(this.GetType().Name, "::SetDisposed.");
			SmapiTracer.TraceOut(TraceLevel.Verbose, callingMethod);
			Release();
		}

		public virtual ICS_SCOMMConfigurationHandler* GetPointer()
		{
			return _nativeInterface;
		}

		/// <summary>
		/// Throws only when Configuration.UsingExceptions is true; otherwise using a disposed
		/// object is just traced and the caller carries on.
		/// </summary>
		protected virtual void AssertNotDisposed(Exception e)
		{
			if ( _disposed == true )
			{
				String className = this.GetType().Name;
				String message = "Using disposed {0} object.";
				SmapiTracer.TraceOut(TraceLevel.Error, message, className);
				if (Configuration.UsingExceptions == true)
				{
					throw new ObjectDisposedException("Inner object is null (disposed) in " + className 
						+ " object.", e);
				}
			}
		}

		protected virtual void AssertScommExisting(Exception e)
		{
			String message = String.Empty;
			String typeName = e.GetType().Name;
			// Matches by type name, so only an exception whose runtime class is named exactly
			// SEHException is reported as the missing native library.
			if (0 == String.Compare(typeName, "SEHException"))
			{
				message = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
				SmapiTracer.TraceOut(TraceLevel.Error, message);
				if (Configuration.UsingExceptions == true)
				{
					throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
				}
			}
		}

		protected virtual void ResetSourceMethod(HResultException e)
		{
			// Frame 1 is the method that called ResetSourceMethod, and its name becomes the
			// exception's source.
			StackFrame frame = new StackFrame(1, false);
			e.SourceMethod = frame.GetMethod().Name;
		}

		protected virtual ScommHResult HandleException(Exception e)
		{
			String className = this.GetType().Name;

			// A NoException carries a result code that is returned unchanged in either exception
			// mode.
			NoException noException = e as NoException;
			if (noException != null)
			{
				return noException.HResult;
			}
			else if (Configuration.UsingExceptions == true)
			{
				if (_disposed == true)
				{
					String message = "Using disposed {0} object.";
					SmapiTracer.TraceOut(TraceLevel.Error, message, className);
					throw new ObjectDisposedException("Inner object is null (disposed) in " + className 
						+ " object.", e);
				}
				else
				{
					String eMessage = e.Message;
					SmapiTracer.TraceOut(TraceLevel.Error, eMessage);
					throw new HResultException(e);
				}
			}
			else
			{
				if (_disposed == true)
				{
					SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", className);
				}
				else
				{
					String message = e.Message;
					SmapiTracer.TraceOut(TraceLevel.Error, message);
				}
				return ScommHResult.EN_FAIL;
			}
		}
	}
}
