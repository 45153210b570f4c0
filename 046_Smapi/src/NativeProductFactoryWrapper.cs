/*
 * Holds a raw ICS_ProductFactory pointer for CProductFactory and similar wrappers, with shared
 * release and error reporting. Dispose() leads through the virtual Dispose(bool) to a traced call
 * to Release, with finalization suppressed on the explicit path. Error helpers throw or just
 * trace, according to Configuration.UsingExceptions, and HandleException maps failures to EN_FAIL
 * when exceptions are off.
 */
namespace Smapi
{
  #region CSharpDoc
  /// <summary>
  /// Base class that holds the native product factory interface.
  /// </summary>
  #endregion

  internal unsafe partial class NativeProductFactoryWrapper : System.IDisposable
  {
    protected ICS_ProductFactory* _nativeInterface;
    protected bool _disposed;

    public NativeProductFactoryWrapper(ICS_ProductFactory* nativeInterface)
    {
      _nativeInterface = nativeInterface;
      // A null pointer sets the disposed flag immediately, so later error handling reports a
      // disposed object.
      _disposed = (nativeInterface == null);
    }

    /// <summary>
    /// Traces, for example "CProductFactory::Dispose.", releases, and suppresses finalization since
    /// the object is already cleaned up.
    /// </summary>
    private void ReleaseOnDispose()
    {
      string message = GetType().Name + "::Dispose.";
      Smapi.Utils.SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Verbose, message);
      Release();
      System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Reached with disposing false; it releases without touching finalization.
    /// </summary>
    private void ReleaseOnFinalize()
    {
      string message = GetType().Name + "::Finalize.";
      Smapi.Utils.SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Verbose, message);
      Release();
    }

    /// <summary>
    /// Calls Release directly, so derived Dispose overrides are skipped and finalization is still
    /// possible.
    /// </summary>
    public virtual void SetDisposed()
    {
      string message = GetType().Name + "::SetDisposed.";
      Smapi.Utils.SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Verbose, message);
      Release();
    }

    public virtual ICS_ProductFactory* GetPointer()
    {
      return _nativeInterface;
    }

    protected virtual void AssertNotDisposed(System.Exception e)
    {
      if (_disposed)
      {
        string typeName = GetType().Name;
        Smapi.Utils.SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, "Using disposed {0} object.", typeName);

        if (Configuration.UsingExceptions)
        {
          throw new System.ObjectDisposedException("Inner object is null (disposed) in " + typeName + " object.", e);
        }
      }
    }

    protected virtual void AssertScommExisting(System.Exception e)
    {
      string exceptionName = e.GetType().Name;

      // A match on the name alone is taken as a sign the native library could not be loaded.
      if (0 == string.Compare(exceptionName, "SEHException"))
      {
        Smapi.Utils.SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, "Unrecognized exception: SCOMM_APP.dll is probably missing!");

        if (Configuration.UsingExceptions)
        {
          throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
        }
      }
    }

    protected virtual void ResetSourceMethod(Smapi.Errors.HResultException e)
    {
      // Frame 1 is the method that called ResetSourceMethod; its name is stored as the exception's
      // SourceMethod.
      System.Diagnostics.StackFrame callerFrame = new System.Diagnostics.StackFrame(1, false);
      e.SourceMethod = callerFrame.GetMethod().Name;
    }

    protected virtual Smapi.Errors.ScommHResult HandleException(System.Exception e)
    {
      // A NoException is returned as its HResult before any other check, even on a disposed
      // wrapper.
      Smapi.Errors.NoException noException = e as Smapi.Errors.NoException;
      if (noException != null)
      {
        return noException.HResult;
      }

      string typeName = GetType().Name;

      if (Configuration.UsingExceptions)
      {
        if (_disposed)
        {
          Smapi.Utils.SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, "Using disposed {0} object.", typeName);
          throw new System.ObjectDisposedException("Inner object is null (disposed) in " + typeName + " object.", e);
        }

        Smapi.Utils.SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, e.Message);
        throw new Smapi.Errors.HResultException(e);
      }

      if (_disposed)
      {
        Smapi.Utils.SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, "Using disposed {0} object.", typeName);
      }
      else
      {
        Smapi.Utils.SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, e.Message);
      }
      // With exceptions off, for example when a disposed CProductFactory is used, the caller
      // receives EN_FAIL after the trace.
      return Smapi.Errors.ScommHResult.EN_FAIL;
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        ReleaseOnDispose();
      }
      else
      {
        ReleaseOnFinalize();
      }
    }

    public void Dispose()
    {
      // Uses the virtual overload so CProductFactory's override runs and then reaches the base
      // release.
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }
  }
}
