/*
 * Wraps a native user data block factory pointer. It forwards construction and disposal to
 * NativeBlockFactoryWrapper and replaces the base exception handling with one that always throws.
 */
using System;
namespace Smapi{
  #region CSharpDoc

  /// <summary>
  /// A class that implements the<see cref="Types.ICUserDataBlockFactory"/> interface.
  /// </summary>
  #endregion

	internal partial class CUserDataBlockFactory : NativeBlockFactoryWrapper, Smapi.Types.ICUserDataBlockFactory
	{
		public unsafe CUserDataBlockFactory(ICS_UserBlockFactory* nativeInterface) : base(nativeInterface)
		{
		}

    /// <summary>
    /// Unlike the base handler, this throws whatever Configuration.UsingExceptions says, and it
    /// wraps a NoException like any other exception, so it never returns an HResult.
    /// </summary>
    protected override Smapi.Errors.ScommHResult HandleException(System.Exception e)
    {
      string strTemp = this.GetType().Name;
      // A wrapper built from a null pointer counts as disposed and gets ObjectDisposedException
      // with e as the inner exception.
      if (_disposed == true)
      {
        string s = "Using disposed {0} object.";
        Smapi.Utils.SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, s, strTemp);
        
        throw new System.ObjectDisposedException("Inner object is null (disposed) in " + strTemp + " object.", e);
      
      }
      else
      {
        string temp = e.Message;
        Smapi.Utils.SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, temp);
        
        throw new Smapi.Errors.HResultException(e.Message, e);
      }

    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
        }
        finally
        {
          // The finally makes sure the base wrapper still releases the native interface.
          base.Dispose(true);
        }
      }
      else
      {
        try
        {
        }
        finally
        {
          base.Dispose(false);
        }
      }

    }
  }
}
