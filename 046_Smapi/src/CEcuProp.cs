namespace Smapi
{
	///<summary>
	///Properties class for the Ecu
	///</summary>
	
  #region CSharpDoc

  /// <summary>
  /// Properties class for the Ecu.
  /// </summary>
  #endregion

	public class CEcuProp
	{
		private uint _version;

		private ProtocolType _protocol;
    #region CSharpDoc

    /// <summary>
    /// This parameter controls if the ECUs should be
    /// released on prototype when they are detached or
    /// disposed.
    /// </summary>
    #endregion

		private bool _releaseEcus;

		///<summary>
		///Constructor for CEcuProp
		///</summary>
		///<param name="protocol">ProtocolType</param>
		///<param name="releaseEcus">true, if ECUs are to be released when detached or disposed
    ///; false, if not</param>
    #region CSharpDoc
    /// <summary>
    /// Constructor for <see cref="CEcuProp"/> that 
    /// sets the given properties.
    /// </summary>
    /// <param name="protocol">
    /// <see cref="ProtocolType"/> that defines which protocol is
    /// to be used in communication with ECU.<br/>
    /// </param>
    /// <param name="releaseEcus">
    /// Set to true, if ECUs are to be released when they are
    /// detached from the product.<br/>
    /// <br/>
    /// Set to false if the releasing of ECUs is not wanted,
    /// i.e. the ECUs are to be released when they are created.<br/>
    /// </param>
    #endregion

		public CEcuProp(ProtocolType protocol, bool releaseEcus)
		{
			// The version is always 1 and has no setter.
			this._version = 1u;

			this._protocol = protocol;
			this._releaseEcus = releaseEcus;
		}

		///<summary>
		///Default constructor for CEcuProp
		///</summary>
    #region CSharpDoc
    /// <summary>
    /// Constructor for <see cref="CEcuProp"/> that 
    /// sets the properties' default values.
    /// </summary>
    #endregion

		public CEcuProp()
		{
			_version = 1u;

			// The defaults are the KWP protocol with ECU release enabled.
			this._protocol = ProtocolType.KWP;
			this._releaseEcus = true;
		}

    #region CSharpDoc

    /// <summary>
    /// This property determines the version of the CEcuProp.
    /// </summary>
    #endregion

		public uint Version
		{
			get
			{
				return this._version;
			}
		}

    #region CSharpDoc

    /// <summary>
    /// This property contains the ECU protocol type.
    /// </summary>
    #endregion

		public ProtocolType Protocol
		{
			get
			{
				return this._protocol;
			}
			set
			{
				this._protocol = value;

			}
		}

    #region CSharpDoc

    /// <summary>
    /// This property contains the ECUs' releasing policy.
    /// The property contains value true if the ECUs of
    /// the product are to be released when detached or disposed.
    /// </summary>
    #endregion

		public bool ReleaseEcus
		{
			get
			{
				return this._releaseEcus;
			}
			set
			{
				this._releaseEcus = value;

			}
		}
	}
}
