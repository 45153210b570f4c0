/*
 * Gives eight native-handle wrapper classes one shared lifecycle and error-reporting scheme, and
 * defines the SCOMM_TRACE symbol for this file only, so any #if blocks keyed to it here are
 * compiled in. Each class has three ways to end its life: the finalizer helper, the private
 * Dispose method and SetDisposed. All three lead into Release, which takes a lock on the instance,
 * sets _disposed and clears _nativeInterface. The assert and exception helpers later read
 * _disposed. Depending on Configuration.UsingExceptions, they either throw or log through
 * SmapiTracer and return ScommHResult.EN_FAIL.
 */
#define SCOMM_TRACE

namespace Smapi
{
  using System;
  using System.Diagnostics;
  using System.Threading;
  using System.Runtime.InteropServices;
  using Smapi.Utils;
  using Smapi.Errors;

  #region class NativeResourceBase
  internal partial class NativeResourceBase : IDisposable
  {
    /// <summary>
    /// Called on the finalizer path. It writes a Verbose trace and then runs the same Release as an
    /// explicit dispose, so an instance that was never disposed still ends up marked disposed when
    /// it is collected.
    /// </summary>
    private void TraceFinalize()
    {
      // GetType().Name gives the runtime type, so a derived instance logs under its own class name
      // rather than NativeResourceBase.
      string trace = this.GetType().Name + "::Finalize.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);
      this.Release();
    }

    #region IDisposable interface

    /// <summary>
    /// Explicit-dispose path: Release first, then GC.SuppressFinalize, so the finalizer path does
    /// not run Release again for this instance.
    /// </summary>
    private void Dispose2()
    {
      string trace = this.GetType().Name + "::Dispose.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
      // This is reached only if Release returns. If Monitor.Enter inside Release throws, the
      // finalizer stays registered and gets a later chance to run Release.
      GC.SuppressFinalize(this);
    }

    #endregion

    #region virtual functions

    /// <summary>
    /// Marks the object disposed without going through IDisposable. Unlike Dispose, it leaves the
    /// finalizer registered, so a later finalization calls Release again; that second call writes
    /// no Info trace because _disposed is already true.
    /// </summary>
    public virtual void SetDisposed()
    {
      string trace = this.GetType().Name + "::SetDisposed.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
    }

    /// <summary>
    /// Release is safe to repeat: the Info trace appears only on the first call, while the finally
    /// block resets the state on every call. For example, Dispose followed by SetDisposed logs
    /// "NativeResourceBase::Release." once but still runs the finally twice.
    /// </summary>
    protected virtual unsafe void Release()
    {
      // The lock is on the instance itself, so Dispose, SetDisposed and finalization run one at a
      // time. Enter sits before the try, so the Exit in the finally only runs once the lock is
      // actually held.
      Monitor.Enter(this);
      try
      {
        if (!this._disposed)
        {
          string trace = this.GetType().Name + "::Release.";
          SmapiTracer.TraceOut(TraceLevel.Info, trace);
        }
      }
      catch (Exception exception)
      {
        // A failure inside the trace call is logged as a Warning with its message and not
        // rethrown, so callers of Dispose and SetDisposed never see it.
        object arg = exception.Message;
        string fmt = this.GetType().Name + "::Release: {0}.";
        SmapiTracer.TraceOut(TraceLevel.Warning, fmt, arg);
      }
      finally
      {
        // These run even when tracing threw, so after any Release call the object reads as
        // disposed and no longer holds its native interface reference.
        this._disposed = true;
        this._nativeInterface = null;
        Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Does nothing while the object is live. Once it is disposed, it always writes an Error trace,
    /// and it throws ObjectDisposedException only in exception mode, with e as the inner exception.
    /// In the other mode it returns normally, so the caller carries on against a disposed object.
    /// </summary>
    public virtual void AssertNotDisposed(Exception e)
    {
      if (this._disposed)
      {
        string objName = this.GetType().Name;
        string fmt;
        fmt = "Using disposed {0} object.";
        SmapiTracer.TraceOut(TraceLevel.Error, fmt, objName);

        // Configuration.UsingExceptions is read on every call, so changing it at run time changes
        // how the next check behaves.
        if (Configuration.UsingExceptions)
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
      }
    }

    /// <summary>
    /// Treats an exception whose type name is exactly "SEHException" as a sign that SCOMM_APP.dll
    /// is unavailable. Any other exception falls through with no trace and no throw.
    /// </summary>
    protected virtual void AssertScommExisting(Exception e)
    {
      // msg is overwritten only inside the matching branch; when there is no match it is never
      // used.
      string msg = string.Empty;

      string exeptionType = e.GetType().Name;
      // string.Compare returns 0 on equality, and it compares only the short type name. So a type
      // with that name in any namespace matches, while a class derived from SEHException but named
      // differently does not.
      if (0 == string.Compare(exeptionType, "SEHException"))
      {
        msg = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
        SmapiTracer.TraceOut(TraceLevel.Error, msg);

        // The FileNotFoundException is created without e, so the original SEH details are not
        // carried as an inner exception; with exceptions off, the Error trace is the only report.
        if (Configuration.UsingExceptions)
          throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
      }
    }

    /// <summary>
    /// Turns an exception caught around a native call into a ScommHResult. A NoException is checked
    /// first and passes its HResult straight through, with no trace, whatever the mode or disposed
    /// state. In exception mode every other exception leads to a throw; otherwise the method logs
    /// and returns EN_FAIL.
    /// </summary>
    protected virtual ScommHResult HandleException(Exception e)
    {
      // The as-cast yields null for any other exception type, which sends it to the error paths
      // below.
      NoException noX = e as NoException;
      if (null != noX)
        return noX.HResult;

      string objName = this.GetType().Name;

      if (Configuration.UsingExceptions)
      {
        // The disposed check comes before the message trace, so a call on a disposed object
        // surfaces as ObjectDisposedException rather than HResultException.
        if (this._disposed)
        {
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
        }

        string msg = e.Message;
        SmapiTracer.TraceOut(TraceLevel.Error, msg);
        // HResultException wraps e, so the original exception is kept for the caller.
        throw new HResultException(e);
      }
      else
      {
        // In non-throwing mode the disposed trace replaces the exception's own message, so only
        // one of the two is logged.
        if (this._disposed)
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
        else
        {
          string et = e.Message;
          SmapiTracer.TraceOut(TraceLevel.Error, et);
        }
      }

      // Example: with UsingExceptions false and the object disposed, any exception other than
      // NoException logs "Using disposed NativeResourceBase object." and returns EN_FAIL.
      return ScommHResult.EN_FAIL;
    }

    #endregion
  }
  #endregion  // class NativeResourceBase

  #region class NativeFpcHandle
  internal partial class NativeFpcHandle : IDisposable
  {
    /// <summary>
    /// Finalizer-side helper for NativeFpcHandle: it traces at Verbose level and then hands off to
    /// Release, which marks the handle disposed.
    /// </summary>
    private void TraceFinalize()
    {
      string trace = this.GetType().Name + "::Finalize.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);
      this.Release();
    }

    #region IDisposable interface

    /// <summary>
    /// Runs Release before suppressing finalization, so a Release that never acquires its lock
    /// leaves the finalizer in place as a fallback.
    /// </summary>
    private void Dispose3()
    {
      string trace = this.GetType().Name + "::Dispose.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
      GC.SuppressFinalize(this);
    }

    #endregion

    #region virtual functions

    /// <summary>
    /// Equivalent to Dispose apart from finalizer suppression; calling it again only adds Verbose
    /// traces.
    /// </summary>
    public virtual void SetDisposed()
    {
      string trace = this.GetType().Name + "::SetDisposed.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
    }

    /// <summary>
    /// Takes a lock on the instance. It writes the Info trace only while still live, then always
    /// sets _disposed and nulls _nativeInterface before releasing the lock.
    /// </summary>
    protected virtual unsafe void Release()
    {
      Monitor.Enter(this);
      try
      {
        if (!this._disposed)
        {
          string trace = this.GetType().Name + "::Release.";
          SmapiTracer.TraceOut(TraceLevel.Info, trace);
        }
      }
      catch (Exception exception)
      {
        // A tracing failure is demoted to a Warning so that the state reset in the finally still
        // happens and nothing propagates out of Release.
        object arg = exception.Message;
        string fmt = this.GetType().Name + "::Release: {0}.";
        SmapiTracer.TraceOut(TraceLevel.Warning, fmt, arg);
      }
      finally
      {
        this._disposed = true;
        this._nativeInterface = null;
        Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Raises ObjectDisposedException only when the handle is disposed and exception mode is on.
    /// Otherwise it logs, or does nothing while the handle is live.
    /// </summary>
    public virtual void AssertNotDisposed(Exception e)
    {
      if (this._disposed)
      {
        string objName = this.GetType().Name;
        string fmt;
        fmt = "Using disposed {0} object.";
        SmapiTracer.TraceOut(TraceLevel.Error, fmt, objName);

        if (Configuration.UsingExceptions)
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
      }
    }

    /// <summary>
    /// Recognises only an exception named exactly "SEHException" and reports it as a missing
    /// SCOMM_APP.dll. Every other exception is ignored here.
    /// </summary>
    protected virtual void AssertScommExisting(Exception e)
    {
      string msg = string.Empty;

      string exeptionType = e.GetType().Name;
      if (0 == string.Compare(exeptionType, "SEHException"))
      {
        msg = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
        SmapiTracer.TraceOut(TraceLevel.Error, msg);

        if (Configuration.UsingExceptions)
          throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
      }
    }

    /// <summary>
    /// NoException short-circuits with its own HResult. Otherwise, in exception mode this throws
    /// ObjectDisposedException or HResultException, and in logging mode it writes one Error trace
    /// and returns EN_FAIL.
    /// </summary>
    protected virtual ScommHResult HandleException(Exception e)
    {
      NoException noX = e as NoException;
      if (null != noX)
        return noX.HResult;

      string objName = this.GetType().Name;

      if (Configuration.UsingExceptions)
      {
        if (this._disposed)
        {
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
        }

        string msg = e.Message;
        SmapiTracer.TraceOut(TraceLevel.Error, msg);
        throw new HResultException(e);
      }
      else
      {
        if (this._disposed)
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
        else
        {
          string et = e.Message;
          SmapiTracer.TraceOut(TraceLevel.Error, et);
        }
      }

      return ScommHResult.EN_FAIL;
    }

    #endregion
  }
  #endregion  // class NativeFpcHandle

  #region class NativeXpcHandle
  internal partial class NativeXpcHandle : IDisposable
  {
    /// <summary>
    /// NativeXpcHandle finalizer helper: a Verbose trace, then the same Release used by Dispose and
    /// SetDisposed.
    /// </summary>
    private void TraceFinalize()
    {
      string trace = this.GetType().Name + "::Finalize.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);
      this.Release();
    }

    #region IDisposable interface

    /// <summary>
    /// Release followed by GC.SuppressFinalize; the finalizer path would otherwise call Release
    /// again, which is harmless but adds traces.
    /// </summary>
    private void Dispose4()
    {
      string trace = this.GetType().Name + "::Dispose.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
      GC.SuppressFinalize(this);
    }

    #endregion

    #region virtual functions

    public virtual void SetDisposed()
    {
      string trace = this.GetType().Name + "::SetDisposed.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
    }

    /// <summary>
    /// Instance lock plus an unconditional finally means repeated or concurrent calls all leave
    /// _disposed true and _nativeInterface null, with the Info line written once.
    /// </summary>
    protected virtual unsafe void Release()
    {
      Monitor.Enter(this);
      try
      {
        if (!this._disposed)
        {
          string trace = this.GetType().Name + "::Release.";
          SmapiTracer.TraceOut(TraceLevel.Info, trace);
        }
      }
      catch (Exception exception)
      {
        object arg = exception.Message;
        string fmt = this.GetType().Name + "::Release: {0}.";
        SmapiTracer.TraceOut(TraceLevel.Warning, fmt, arg);
      }
      finally
      {
        this._disposed = true;
        this._nativeInterface = null;
        Monitor.Exit(this);
      }
    }

    /// <summary>
    /// e is used only as the inner exception of the ObjectDisposedException; a live handle returns
    /// without touching it.
    /// </summary>
    public virtual void AssertNotDisposed(Exception e)
    {
      if (this._disposed)
      {
        string objName = this.GetType().Name;
        string fmt;
        fmt = "Using disposed {0} object.";
        SmapiTracer.TraceOut(TraceLevel.Error, fmt, objName);

        if (Configuration.UsingExceptions)
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
      }
    }

    /// <summary>
    /// Matches on the short type name, so the result does not depend on which assembly the
    /// SEHException type came from.
    /// </summary>
    protected virtual void AssertScommExisting(Exception e)
    {
      string msg = string.Empty;

      string exeptionType = e.GetType().Name;
      if (0 == string.Compare(exeptionType, "SEHException"))
      {
        msg = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
        SmapiTracer.TraceOut(TraceLevel.Error, msg);

        if (Configuration.UsingExceptions)
          throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
      }
    }

    /// <summary>
    /// Example: exception mode on, handle live, e an InvalidOperationException: its message is
    /// traced at Error level and an HResultException wrapping it is thrown.
    /// </summary>
    protected virtual ScommHResult HandleException(Exception e)
    {
      NoException noX = e as NoException;
      if (null != noX)
        return noX.HResult;

      string objName = this.GetType().Name;

      if (Configuration.UsingExceptions)
      {
        if (this._disposed)
        {
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
        }

        string msg = e.Message;
        SmapiTracer.TraceOut(TraceLevel.Error, msg);
        throw new HResultException(e);
      }
      else
      {
        if (this._disposed)
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
        else
        {
          string et = e.Message;
          SmapiTracer.TraceOut(TraceLevel.Error, et);
        }
      }

      return ScommHResult.EN_FAIL;
    }

    #endregion
  }
  #endregion  // class NativeXpcHandle

  #region class NativeFingerPrintHandle
  internal partial class NativeFingerPrintHandle : IDisposable
  {
    /// <summary>
    /// For NativeFingerPrintHandle this is the finalizer-side route into Release, logged at Verbose
    /// level first.
    /// </summary>
    private void TraceFinalize()
    {
      string trace = this.GetType().Name + "::Finalize.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);
      this.Release();
    }

    #region IDisposable interface

    /// <summary>
    /// The explicit-dispose route: it traces, releases, then removes the instance from the
    /// finalization queue.
    /// </summary>
    private void Dispose5()
    {
      string trace = this.GetType().Name + "::Dispose.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
      GC.SuppressFinalize(this);
    }

    #endregion

    #region virtual functions

    /// <summary>
    /// Calls Release without suppressing finalization, so the finalizer may still trace and call
    /// Release once more later.
    /// </summary>
    public virtual void SetDisposed()
    {
      string trace = this.GetType().Name + "::SetDisposed.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
    }

    /// <summary>
    /// Info is traced only on the first release; the finally block holds the guarantee that the
    /// handle ends up disposed with no native interface.
    /// </summary>
    protected virtual unsafe void Release()
    {
      Monitor.Enter(this);
      try
      {
        if (!this._disposed)
        {
          string trace = this.GetType().Name + "::Release.";
          SmapiTracer.TraceOut(TraceLevel.Info, trace);
        }
      }
      catch (Exception exception)
      {
        object arg = exception.Message;
        string fmt = this.GetType().Name + "::Release: {0}.";
        SmapiTracer.TraceOut(TraceLevel.Warning, fmt, arg);
      }
      finally
      {
        this._disposed = true;
        this._nativeInterface = null;
        Monitor.Exit(this);
      }
    }

    /// <summary>
    /// In logging mode a disposed handle produces only an Error trace and execution continues in
    /// the caller.
    /// </summary>
    public virtual void AssertNotDisposed(Exception e)
    {
      if (this._disposed)
      {
        string objName = this.GetType().Name;
        string fmt;
        fmt = "Using disposed {0} object.";
        SmapiTracer.TraceOut(TraceLevel.Error, fmt, objName);

        if (Configuration.UsingExceptions)
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
      }
    }

    /// <summary>
    /// An exception named "SEHException" is logged as a missing SCOMM_APP.dll and, in exception
    /// mode, rethrown as FileNotFoundException; all others pass silently.
    /// </summary>
    protected virtual void AssertScommExisting(Exception e)
    {
      string msg = string.Empty;

      string exeptionType = e.GetType().Name;
      if (0 == string.Compare(exeptionType, "SEHException"))
      {
        msg = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
        SmapiTracer.TraceOut(TraceLevel.Error, msg);

        if (Configuration.UsingExceptions)
          throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
      }
    }

    /// <summary>
    /// The result is the NoException's HResult or EN_FAIL; every other outcome is a thrown
    /// exception in exception mode.
    /// </summary>
    protected virtual ScommHResult HandleException(Exception e)
    {
      NoException noX = e as NoException;
      if (null != noX)
        return noX.HResult;

      string objName = this.GetType().Name;

      if (Configuration.UsingExceptions)
      {
        if (this._disposed)
        {
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
        }

        string msg = e.Message;
        SmapiTracer.TraceOut(TraceLevel.Error, msg);
        throw new HResultException(e);
      }
      else
      {
        if (this._disposed)
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
        else
        {
          string et = e.Message;
          SmapiTracer.TraceOut(TraceLevel.Error, et);
        }
      }

      return ScommHResult.EN_FAIL;
    }

    #endregion
   }
  #endregion  // class NativeFingerPrintHandle

  #region class NativeVersionHandle
  internal partial class NativeVersionHandle : IDisposable
  {
    /// <summary>
    /// NativeVersionHandle finalizer helper: a Verbose trace, then Release.
    /// </summary>
    private void TraceFinalize()
    {
      string trace = this.GetType().Name + "::Finalize.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);
      this.Release();
    }

    #region IDisposable interface

    /// <summary>
    /// The order is Release, then SuppressFinalize, matching the other handle classes in this file.
    /// </summary>
    private void Dispose6()
    {
      string trace = this.GetType().Name + "::Dispose.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
      GC.SuppressFinalize(this);
    }

    #endregion

    #region virtual functions

    public virtual void SetDisposed()
    {
      string trace = this.GetType().Name + "::SetDisposed.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
    }

    /// <summary>
    /// The lock taken on this makes Release, and through it Dispose, SetDisposed and the finalizer
    /// helper, run one at a time per instance.
    /// </summary>
    protected virtual unsafe void Release()
    {
      Monitor.Enter(this);
      try
      {
        if (!this._disposed)
        {
          string trace = this.GetType().Name + "::Release.";
          SmapiTracer.TraceOut(TraceLevel.Info, trace);
        }
      }
      catch (Exception exception)
      {
        object arg = exception.Message;
        string fmt = this.GetType().Name + "::Release: {0}.";
        SmapiTracer.TraceOut(TraceLevel.Warning, fmt, arg);
      }
      finally
      {
        this._disposed = true;
        this._nativeInterface = null;
        Monitor.Exit(this);
      }
    }

    /// <summary>
    /// This check is only as strong as the mode: it throws in exception mode and merely logs
    /// otherwise.
    /// </summary>
    public virtual void AssertNotDisposed(Exception e)
    {
      if (this._disposed)
      {
        string objName = this.GetType().Name;
        string fmt;
        fmt = "Using disposed {0} object.";
        SmapiTracer.TraceOut(TraceLevel.Error, fmt, objName);

        if (Configuration.UsingExceptions)
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
      }
    }

    protected virtual void AssertScommExisting(Exception e)
    {
      string msg = string.Empty;

      string exeptionType = e.GetType().Name;
      if (0 == string.Compare(exeptionType, "SEHException"))
      {
        msg = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
        SmapiTracer.TraceOut(TraceLevel.Error, msg);

        if (Configuration.UsingExceptions)
          throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
      }
    }

    /// <summary>
    /// Example: with exceptions off and the handle live, e.Message is traced at Error level and
    /// EN_FAIL is returned.
    /// </summary>
    protected virtual ScommHResult HandleException(Exception e)
    {
      NoException noX = e as NoException;
      if (null != noX)
        return noX.HResult;

      string objName = this.GetType().Name;

      if (Configuration.UsingExceptions)
      {
        if (this._disposed)
        {
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
        }

        string msg = e.Message;
        SmapiTracer.TraceOut(TraceLevel.Error, msg);
        throw new HResultException(e);
      }
      else
      {
        if (this._disposed)
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
        else
        {
          string et = e.Message;
          SmapiTracer.TraceOut(TraceLevel.Error, et);
        }
      }

      return ScommHResult.EN_FAIL;
    }

    #endregion
  }
  #endregion  // class NativeVersionHandle

  #region class NativeReconfigHandle
  internal partial class NativeReconfigHandle : IDisposable
  {
    /// <summary>
    /// Finalizer-side release for NativeReconfigHandle, with a Verbose trace naming the runtime
    /// type.
    /// </summary>
    private void TraceFinalize()
    {
      string trace = this.GetType().Name + "::Finalize.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);
      this.Release();
    }

    #region IDisposable interface

    private void Dispose7()
    {
      string trace = this.GetType().Name + "::Dispose.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
      GC.SuppressFinalize(this);
    }

    #endregion

    #region virtual functions

    public virtual void SetDisposed()
    {
      string trace = this.GetType().Name + "::SetDisposed.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
    }

    /// <summary>
    /// Ends with _disposed true and _nativeInterface null on every call, however many times it
    /// runs.
    /// </summary>
    protected virtual unsafe void Release()
    {
      Monitor.Enter(this);
      try
      {
        if (!this._disposed)
        {
          string trace = this.GetType().Name + "::Release.";
          SmapiTracer.TraceOut(TraceLevel.Info, trace);
        }
      }
      catch (Exception exception)
      {
        object arg = exception.Message;
        string fmt = this.GetType().Name + "::Release: {0}.";
        SmapiTracer.TraceOut(TraceLevel.Warning, fmt, arg);
      }
      finally
      {
        this._disposed = true;
        this._nativeInterface = null;
        Monitor.Exit(this);
      }
    }

    public virtual void AssertNotDisposed(Exception e)
    {
      if (this._disposed)
      {
        string objName = this.GetType().Name;
        string fmt;
        fmt = "Using disposed {0} object.";
        SmapiTracer.TraceOut(TraceLevel.Error, fmt, objName);

        if (Configuration.UsingExceptions)
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
      }
    }

    protected virtual void AssertScommExisting(Exception e)
    {
      string msg = string.Empty;

      string exeptionType = e.GetType().Name;
      if (0 == string.Compare(exeptionType, "SEHException"))
      {
        msg = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
        SmapiTracer.TraceOut(TraceLevel.Error, msg);

        if (Configuration.UsingExceptions)
          throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
      }
    }

    /// <summary>
    /// The disposed state is checked before the message is used, so disposed handles are reported
    /// as such in both modes.
    /// </summary>
    protected virtual ScommHResult HandleException(Exception e)
    {
      NoException noX = e as NoException;
      if (null != noX)
        return noX.HResult;

      string objName = this.GetType().Name;

      if (Configuration.UsingExceptions)
      {
        if (this._disposed)
        {
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
        }

        string msg = e.Message;
        SmapiTracer.TraceOut(TraceLevel.Error, msg);
        throw new HResultException(e);
      }
      else
      {
        if (this._disposed)
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
        else
        {
          string et = e.Message;
          SmapiTracer.TraceOut(TraceLevel.Error, et);
        }
      }

      return ScommHResult.EN_FAIL;
    }

    #endregion
  }
  #endregion  // class NativeReconfigHandle

  #region class NativeServerInfoHandle
  internal partial class NativeServerInfoHandle : IDisposable
  {
    /// <summary>
    /// Finalizer-side release for NativeServerInfoHandle.
    /// </summary>
    private void TraceFinalize()
    {
      string trace = this.GetType().Name + "::Finalize.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);
      this.Release();
    }

    #region IDisposable interface

    private void Dispose8()
    {
      string trace = this.GetType().Name + "::Dispose.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
      GC.SuppressFinalize(this);
    }

    #endregion

    #region virtual functions

    public virtual void SetDisposed()
    {
      string trace = this.GetType().Name + "::SetDisposed.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
    }

    /// <summary>
    /// A single Info trace on the first call; state reset and lock release on every call through
    /// the finally.
    /// </summary>
    protected virtual unsafe void Release()
    {
      Monitor.Enter(this);
      try
      {
        if (!this._disposed)
        {
          string trace = this.GetType().Name + "::Release.";
          SmapiTracer.TraceOut(TraceLevel.Info, trace);
        }
      }
      catch (Exception exception)
      {
        object arg = exception.Message;
        string fmt = this.GetType().Name + "::Release: {0}.";
        SmapiTracer.TraceOut(TraceLevel.Warning, fmt, arg);
      }
      finally
      {
        this._disposed = true;
        this._nativeInterface = null;
        Monitor.Exit(this);
      }
    }

    public virtual void AssertNotDisposed(Exception e)
    {
      if (this._disposed)
      {
        string objName = this.GetType().Name;
        string fmt;
        fmt = "Using disposed {0} object.";
        SmapiTracer.TraceOut(TraceLevel.Error, fmt, objName);

        if (Configuration.UsingExceptions)
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
      }
    }

    protected virtual void AssertScommExisting(Exception e)
    {
      string msg = string.Empty;

      string exeptionType = e.GetType().Name;
      if (0 == string.Compare(exeptionType, "SEHException"))
      {
        msg = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
        SmapiTracer.TraceOut(TraceLevel.Error, msg);

        if (Configuration.UsingExceptions)
          throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
      }
    }

    /// <summary>
    /// NoException passes through unlogged; exception mode always throws; logging mode returns
    /// EN_FAIL after one Error trace.
    /// </summary>
    protected virtual ScommHResult HandleException(Exception e)
    {
      NoException noX = e as NoException;
      if (null != noX)
        return noX.HResult;

      string objName = this.GetType().Name;

      if (Configuration.UsingExceptions)
      {
        if (this._disposed)
        {
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
        }

        string msg = e.Message;
        SmapiTracer.TraceOut(TraceLevel.Error, msg);
        throw new HResultException(e);
      }
      else
      {
        if (this._disposed)
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
        else
        {
          string et = e.Message;
          SmapiTracer.TraceOut(TraceLevel.Error, et);
        }
      }

      return ScommHResult.EN_FAIL;
    }

    #endregion
  }
  #endregion  // class NativeServerInfoHandle

  #region class NativeRtdHandle
  internal partial class NativeRtdHandle : IDisposable
  {
    /// <summary>
    /// Finalizer-side release for NativeRtdHandle, traced at Verbose level before calling Release.
    /// </summary>
    private void TraceFinalize()
    {
      string trace = this.GetType().Name + "::Finalize.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);
      this.Release();
    }

    #region IDisposable interface

    /// <summary>
    /// Release, then finalization suppressed, so the finalizer helper is skipped for this instance.
    /// </summary>
    private void Dispose9()
    {
      string trace = this.GetType().Name + "::Dispose.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
      GC.SuppressFinalize(this);
    }

    #endregion

    #region virtual functions

    public virtual void SetDisposed()
    {
      string trace = this.GetType().Name + "::SetDisposed.";
      SmapiTracer.TraceOut(TraceLevel.Verbose, trace);

      this.Release();
    }

    /// <summary>
    /// Repeated calls are harmless: only the first writes the Info trace, and every call leaves the
    /// handle disposed.
    /// </summary>
    protected virtual unsafe void Release()
    {
      Monitor.Enter(this);
      try
      {
        if (!this._disposed)
        {
          string trace = this.GetType().Name + "::Release.";
          SmapiTracer.TraceOut(TraceLevel.Info, trace);
        }
      }
      catch (Exception exception)
      {
        object arg = exception.Message;
        string fmt = this.GetType().Name + "::Release: {0}.";
        SmapiTracer.TraceOut(TraceLevel.Warning, fmt, arg);
      }
      finally
      {
        this._disposed = true;
        this._nativeInterface = null;
        Monitor.Exit(this);
      }
    }

    /// <summary>
    /// A live handle passes untouched. A disposed one logs an Error, and in exception mode also
    /// throws ObjectDisposedException with e attached.
    /// </summary>
    public virtual void AssertNotDisposed(Exception e)
    {
      if (this._disposed)
      {
        string objName = this.GetType().Name;
        string fmt;
        fmt = "Using disposed {0} object.";
        SmapiTracer.TraceOut(TraceLevel.Error, fmt, objName);

        if (Configuration.UsingExceptions)
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
      }
    }

    /// <summary>
    /// Only a type named exactly "SEHException" is treated as a missing SCOMM_APP.dll; anything
    /// else leaves this method with no effect.
    /// </summary>
    protected virtual void AssertScommExisting(Exception e)
    {
      string msg = string.Empty;

      string exeptionType = e.GetType().Name;
      if (0 == string.Compare(exeptionType, "SEHException"))
      {
        msg = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
        SmapiTracer.TraceOut(TraceLevel.Error, msg);

        if (Configuration.UsingExceptions)
          throw new System.IO.FileNotFoundException("SCOMM_APP.dll is missing.");
      }
    }

    /// <summary>
    /// Same mapping as the other handle classes: a NoException returns its HResult, and every other
    /// exception is thrown or logged according to Configuration.UsingExceptions.
    /// </summary>
    protected virtual ScommHResult HandleException(Exception e)
    {
      NoException noX = e as NoException;
      if (null != noX)
        return noX.HResult;

      string objName = this.GetType().Name;

      if (Configuration.UsingExceptions)
      {
        if (this._disposed)
        {
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
          throw new ObjectDisposedException("Inner object is null (disposed) in " + objName + " object.", e);
        }

        string msg = e.Message;
        SmapiTracer.TraceOut(TraceLevel.Error, msg);
        throw new HResultException(e);
      }
      else
      {
        if (this._disposed)
          SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", objName);
        else
        {
          string et = e.Message;
          SmapiTracer.TraceOut(TraceLevel.Error, et);
        }
      }

      return ScommHResult.EN_FAIL;
    }

    #endregion
  }
  #endregion  // class NativeRtdHandle

}
