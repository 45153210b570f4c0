namespace Smapi
{
  #region CSharpDoc

  /// <summary>
  /// Properties class for the Info interface.
  /// </summary>
  #endregion

	public class CEcuInfo
	{
		private string _classInfoString;
		private int _classInfoInt;

		/// <summary>
		/// The address is stored as a raw byte, so values outside the EcuSystem enumeration are
		/// accepted.
		/// </summary>
		private byte _ecuAddress;
    #region CSharpDoc

    /// <summary>
    /// This parameter contains the base type of the ECU, i.e.
    /// the ECU is a common ECU or a default ECU.
    /// </summary>
    #endregion

		private byte _baseType;
    #region CSharpDoc
    /// <summary>
    /// Constructor for <see cref="CEcuInfo"/> that sets
    /// the initial values.
    /// </summary>
    #endregion

		public CEcuInfo()
		{
			// A new info has an empty class string, the Base vehicle type, no address and an
			// undefined base type.
			this._classInfoString = string.Empty;
			this._classInfoInt = (int)Ecus.VehicleTypes.Base;

			this._ecuAddress = (byte)Ecus.EcuSystem.None;
			this._baseType = (byte)Ecus.EcuBaseType.Undefined;
		}



    #region CSharpDoc

    /// <summary>
    /// This property determines the class info string
    /// for the ECU.
    /// </summary>
    /// <returns>
    /// System.String
    /// </returns>
    #endregion

		public string ClassInfo
		{
			get
			{
				return this._classInfoString;
			}

			set
			{
				_classInfoString = value;
			}
		}

    #region CSharpDoc

    /// <summary>
    /// This property determines the ECU address.
    /// The address can be checked against the ECU
    /// system enumeration.
    /// </summary>
    /// <returns>
    /// System.Byte
    /// </returns>
    /// * @see Ecus.EcuSystem
    #endregion

		public byte EcuAddress
		{
			get
			{
				return this._ecuAddress;
			}

			set{
				this._ecuAddress = value;

			}
		}

    #region CSharpDoc


    /// <summary>
    /// This property determines if the ECU is
    /// a common ECU or a default ECU.
    /// </summary>
    /// <returns>
    /// System.Byte
    /// </returns>
    /// * @see Ecus.EcuBaseType
    #endregion

		public byte BaseType
		{
			get
			{
				return this._baseType;
			}
			set
			{
				this._baseType = value;
			}
		}

    #region CSharpDoc

    /// <summary>
    /// This property determines the class info integer
    /// for the ECU.
    /// </summary>
    /// <returns>
    /// System.Int32
    /// </returns>
    #endregion

		public int ClassInfoAsInt
		{
			get
			{
				return this._classInfoInt;
			}
			set
			{
				this._classInfoInt = value;
			}
		}
	}
}
