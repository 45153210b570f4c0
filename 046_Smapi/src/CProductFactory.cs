namespace Smapi
{
		
	///<summary>
	///Interface and static functions for the ProductFactory
	///</summary>
  #region CSharpDoc

  /// <summary>
  /// Main factory that is used to create products and ECUs.
  /// </summary>
  #endregion

  internal partial class CProductFactory : NativeProductFactoryWrapper, ICProductFactory
	{
    
    #region CSharpDoc
    /// <summary>
    /// This property indicates if there is an MFC application using
    /// the SMAPI. The variable is used by the diagnostic manager to
    /// determine the type of the diagnostic window that is shown to the user.
    /// </summary>
		#endregion
    
    private byte _usingApplication;

    public unsafe CProductFactory(ICS_ProductFactory* prodFactoryInterface) : base(prodFactoryInterface)
		{
			// The flag is set only as the last step of the try block. A failure before it disposes
			// the base in finally.
			bool construction_rollback = false;
			try
			{
				// Zero is the start value, and nothing in this class changes it.
				this._usingApplication = 0;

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
        /// This method is used to get the restriction flag
        /// that determines in which operation mode the diagnostic manager (GUI) operates.
        /// If the flag is one of MFC windows, the diagnostic window is created
        /// as an MFC window, otherwise it is  created as a .NET Windows Form window.<br/>
        /// </summary>
        /// <returns>
        /// <see langword="true"/>, if there is an MFC application using the SMAPI;<br/>
        /// <see langword="false"/>, if there is no MFC applications
        /// using the SMAPI.
        /// </returns>
        /// <remarks>
        /// The user is able to restrict the use of the .NET controls in the
        /// diagnostic manager with the <see cref="SmapiClass.RestrictNETControls"/>.
        /// </remarks>
        /// --
        /// <seealso cref="SmapiClass.RestrictNETControls"/>
        #endregion

		private byte UsingApplication()
		{
			// The raw byte is returned, so any nonzero value counts as an MFC application being
			// present.
			return _usingApplication;
		}

    /// <summary>
    /// The base release sits in finally so it runs even if derived cleanup placed in try throws.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
        }
        finally
        {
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
