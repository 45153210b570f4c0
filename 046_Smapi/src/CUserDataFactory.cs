/*
 * Wraps a native user data factory pointer together with the configuration value type it was
 * created for. It exposes that type as a string and as an enumeration. Disposal goes to
 * NativeUserDataFactoryWrapper, and its exception handler always throws instead of returning a
 * result code.
 */
namespace Smapi
{
  internal partial class CUserDataFactory : NativeUserDataFactoryWrapper, Smapi.Types.ICUserDataFactory
	{
		/// <summary>
		/// Stored exactly as passed in; it is not checked against the known types here.
		/// </summary>
		private string _valueType;
		
		public unsafe CUserDataFactory(ICS_UserDataFactory* nativeInterface, string valueType) : base(nativeInterface)
		{
			// The flag turns true only after every assignment has finished. If anything before
			// that throws, the finally disposes the base so the native interface is released.
			bool construction_rollback = false;
			try
			{
				_valueType = valueType;

				construction_rollback = true;
			}
			finally
			{
				if (!construction_rollback)
				{
					base.Dispose(true);
				}
			}
		}
    
    #region CSharpDoc
    /// <summary>
    /// This property contains the corresponding configuration value type.<br/>
    /// </summary>
    /// <returns>
    /// System.String
    /// </returns> 
    #endregion
    
    public virtual string ValueType
    {
      get
      {
        return _valueType;
      }
    }

    #region CSharpDoc
    /// <summary>
    /// This property contains the corresponding configration value type,
    /// but it returns an enumeration instead of a string<br/>
    /// <seealso cref="Types.ICUserData.UserDataType"/>  
    /// </summary>
    /// <returns>
    /// System.String
    /// </returns>
    #endregion
    
    public virtual Types.ICUserData.UserDataType ValueTypeEnum
    {
      get
      {
        // Looks up the enum on every read; nothing is cached.
        return Smapi.Types.CUserDataTypes.Find(_valueType);
      }
    }

    /// <summary>
    /// Always throws: ObjectDisposedException for a disposed wrapper, otherwise HResultException,
    /// regardless of Configuration.UsingExceptions.
    /// </summary>
    protected override Smapi.Errors.ScommHResult HandleException(System.Exception e)
    {
      string strTemp = this.GetType().Name;
      if (_disposed == true)
      {
        string s = "Using disposed {0} object.";
        Smapi.Utils.SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, s, strTemp);
        
        throw new System.ObjectDisposedException("Inner object is null (disposed) in " + strTemp + " object.", e);
      
      }
      else
      {
        string s = e.Message;
        Smapi.Utils.SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Error, s);

        throw new Smapi.Errors.HResultException(e.Message, e);
      }

    }

    protected override void Dispose(bool disposing)
    {
      if(disposing)
      {
        try
        {
        }
        finally
        { 
          // There is no state of its own to free, so only the base release runs.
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
