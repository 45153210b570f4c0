using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using Smapi.Utils;
using Smapi.Errors;

namespace Smapi
{
	/// <summary>
	/// This is the base interface for all Scomm interface objects.
	/// </summary>
	/// <remarks>
	/// Supplies basic support functions among others.
	/// </remarks>
	internal partial class NativeWrapper : IDisposable
	{
		#region Constructor for C# object

		/// <summary>
		/// Standard Constructor for SMAPi object classes
		/// </summary>
		/// <param name="nativeInterface">
		/// Unmanaged object pointer.
		/// </param>
		public unsafe NativeWrapper(ICS_ECU_ID* nativeInterface)
		{
			// A null native pointer marks the wrapper as disposed from the start, so every later
			// error on it is reported as use of a disposed object.
			_nativeInterface = nativeInterface;
			_disposed = ((IntPtr.Zero == (IntPtr)_nativeInterface) ? true : false);
		}

		#endregion

		#region Public Methods

		#region IDisposable members

		/// <summary>
		/// Marks the etc object as deleted.
		/// </summary>
		/// <remarks>
		/// Implements IDisposable.
		/// </remarks>
		public void Dispose()
		{
			// Let Dispose do the actual disposal so that everything happens in one place.
			Dispose(true);

			// The object is now disposed and should not need finalization.
			GC.SuppressFinalize(this);
		}

		#endregion


		/// <summary>
		/// Mark object as disposed - use at exit from dll.
		/// </summary>
		/// <remarks>
		/// Calling Release() is the prefered way to dispose a C# Smapi object. This function
		/// clears SCOMM internal object index which keeps track of all created objects.
		/// </remarks>
		public virtual void SetDisposed()
		{
			string traceMessage = GetType().Name + "::SetDisposed.";
			SmapiTracer.TraceOut(TraceLevel.Verbose, traceMessage);

			// Same effect as Dispose(true) without the trace of Dispose or the finalizer
			// suppression.
			Release();
		}


		/// <summary>
		/// Get pointer to the corresponding native scomm interface.
		/// </summary>
		/// <returns>
		/// Pointer to native SCOMM object.
		/// </returns>
		public virtual unsafe ICS_ECU_ID* GetPointer()
		{
			return _nativeInterface;
		}

		#endregion

		#region Protected Methods

		#region Error handling

		/// <summary>
		/// Check if object is disposed.
		/// </summary>
		/// <param name="e">
		/// Exception in C# space.
		/// </param>
		protected virtual void AssertNotDisposed(Exception e)
		{
			string traceMessage;

			// Does nothing when the object is live; in that case the caller handles the original
			// exception itself.
			if(_disposed)
			{										// C# object disposed.
				string className = GetType().Name;

				traceMessage = "Using disposed {0} object.";
				SmapiTracer.TraceOut(TraceLevel.Error, traceMessage, className);

				// When exceptions are configured off, only the trace line remains and the caller
				// continues.
				if(Smapi.Configuration.UsingExceptions)
				{
					throw new ObjectDisposedException("Inner object is null (disposed) in "+
						className + " object.", e);
				}
			}
		}


		/// <summary>
		/// Check if SCOMM_APP.dll exists.
		/// </summary>
		/// <remarks>
		/// Util function used in native calls that need the SCOMM.DLL.
		/// </remarks>
		/// <param name="e">
		/// Exception in C# space.
		/// </param>
		protected virtual void AssertScommExisting(Exception e)
		{
			string traceMessage = String.Empty;

			string exceptionName = e.GetType().Name;

			// The exception is matched by type name only, so any SEHException from a native call
			// is reported as a missing SCOMM_APP.dll.
			if(String.Compare(exceptionName, "SEHException") == 0)
			{		// The SCOMM_APP.dll is missing!
				// or  The complete SCOMM_APP.dll is not available.

				traceMessage = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
				SmapiTracer.TraceOut(TraceLevel.Error, traceMessage);

				if(Smapi.Configuration.UsingExceptions)
				{
					// The original exception is not kept as the inner exception.
					throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
				}
			}
		}


		/// <summary>
		/// Change the name of the method where the exception was generated.
		/// </summary>
		/// <param name="e">
		/// Exception.
		/// </param>
		protected virtual void ResetSourceMethod(HResultException e)
		{
			// Frame 1 is the caller of this method, so this must be called directly from the
			// method whose name should appear; calling it through a helper records the helper's
			// name.
			StackFrame st = new StackFrame(1, false);

			e.SourceMethod = st.GetMethod().Name;
		}


		/// <summary>
		/// Exception handling in C# space.
		/// </summary>
		/// <param name="e">
		/// Exception in C# space.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		protected virtual ScommHResult HandleException(Exception e)
		{
			string traceMessage;

			// NoException carries a result code rather than an error, so its HResult is returned
			// as is and never traced or thrown.
			if(e is NoException)	// NOTE! no exception!
			{						// Quite Workaround to get the HResult for NoException.
				return ((NoException) e).HResult;
			}

			string className = GetType().Name;

			// With exceptions on, this method never returns: it throws ObjectDisposedException for
			// a disposed object and otherwise wraps the exception in HResultException.
			if(Smapi.Configuration.UsingExceptions)
			{						// Generate managed exceptions
				if(this._disposed)
				{
					traceMessage = "Using disposed {0} object.";
					SmapiTracer.TraceOut(TraceLevel.Error, traceMessage, className);

					throw new ObjectDisposedException("Inner object is null (disposed) in "+
						className + " object.", e);
				}
				else
				{		// Not disposed exception.
					string eMess = e.Message;
					SmapiTracer.TraceOut(TraceLevel.Error, eMess);
					throw new HResultException(e);
				}
            }
			else
			{						// Do not use managed exceptions.
				if(this._disposed)
				{					// Using disposed object.
					SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", className);
				}
				else
				{					// Not a disposed exception.
					string eMess = e.Message;
					SmapiTracer.TraceOut(TraceLevel.Error, eMess);
				}

				// With exceptions off, every failure, disposed or not, is turned into EN_FAIL and
				// only the trace tells them apart.
				return ScommHResult.EN_FAIL;
			}
		}

		#endregion  // Protected method

		#endregion

		#region IDisposable's Protected Members

		/// <summary>
		/// Dispose SCOMM C# object and called from Dispose() and Finalize() member functions.
		/// </summary>
		/// <param name="disposing">
		/// True  - called from Dispose()
		/// False - called from Finalize()
		/// </param>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if(disposing)
			{
				// Peform Dispose() tasks if disposing is true (ie called from Dispose())
				string traceMessage = GetType().Name + "::Dispose.";
				SmapiTracer.TraceOut(TraceLevel.Verbose, traceMessage);

				// Release runs on both paths, including from the finalizer thread.
				this.Release();			// Custom Release function, reset object
                // Dispose() also calls SuppressFinalize after this, which is harmless because the
                // call is idempotent.
                GC.SuppressFinalize(this);  // Clear for finalize
            }
			else
			{
				// Perform Finalize() tasks if disposing is false (ie called from Finalize())
				string traceMessage = GetType().Name + "::Finalize.";
				SmapiTracer.TraceOut(TraceLevel.Verbose, traceMessage);

				this.Release();		// Custom Release function, reset object
			}
		}
		#endregion IDisposable's Protected Members

		#region Protected Member variables

		/// <summary>
		/// Interface pointer, protected.
		/// </summary>
		protected unsafe ICS_ECU_ID* _nativeInterface;

		/// <summary>
		/// Inner C# object has been disposed!
		/// </summary>
		protected bool _disposed;
		#endregion
	}
}
