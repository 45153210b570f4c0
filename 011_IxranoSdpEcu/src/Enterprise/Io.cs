namespace Ixrano.Sdp.Ecu.Enterprise
{
    #region Using directives

    using Ecu.Facade;
    using Ecu.Facade.Resource;
    using Measurement;

    #endregion

    /// <summary>
    /// Links the ECU user data to its specification entry; the unit members need both of them to be
    /// set.
    /// </summary>
    internal class IO : Ecu.Facade.IIO
    {
        private Ixrano.Sdp.Measurement.Facade.Resource.IUnit _scommUnit;

        /// <summary>
        /// Constructor initializes base class variables.
        /// </summary>
        /// <param name="serverInfo">The server info.</param>
        internal IO(ServerInfo serverInfo)
        {
            ServerInfo = serverInfo;
            SdpUserData = null;
            Io = null;
        }

        /// {@inheritDoc}.
        public ISdpServer SdpServer
        {
            get
            {
                return ServerInfo.SdpServer;
            }
        }

        /// {@inheritDoc}.
        public ISdpUserData SdpUserData { get; internal set; }

        /// {@inheritDoc}.
        public Ecu.Facade.Resource.IIO Io { get; internal set; }
        
        /// {@inheritDoc}.
        public Ixrano.Sdp.Measurement.Facade.Resource.IPhysicalQuantity PhysicalQuantity
        {
            get
            {
                // Looked up again on every access; throws if Io is null.
                return Factory.GetIBSManager().GetPhysicalQuantity(Io.PhysicalQuantity);
            }
        }

        /// {@inheritDoc}.
        public Ixrano.Sdp.Measurement.Facade.Resource.IUnit ScommUnit
        {
            get
            {
                if (_scommUnit == null)
                {
                    // Try to find if the scomm unit is in the specification.
                    if (!(PhysicalQuantity.Units.TryGetValue(
                            SdpUserData.UserData.Unit, out _scommUnit)))
                    {
                        // Create a new unit that is not in the specification.
                        _scommUnit = Factory.CreateUnit(SdpUserData.UserData.Unit);
                    }
                }

                return _scommUnit;
            }
        }

        /// <summary>
        /// Get the standard unit in specification
        /// </summary>
        public Ixrano.Sdp.Measurement.Facade.Resource.IUnit Unit
        {
            get
            {
                return PhysicalQuantity.StandardUnit;
            }
        }

        /// <summary>
        /// Simple string representation of this instance
        /// </summary>
        /// <returns>Simple string representation of this instance.</returns>
        public override string ToString()
        {
            if (SdpUserData != null)
            {
                return SdpUserData.ToString();
            }

            // Only reached when there is no user data; Io must then be set, or this throws.
            return "Name: " + Io.Name + " ScommId: " + Io.ScommId;
        }

        /// <summary>
        /// Used to store reference to {@code ServerInfo} instance {@link IO#IO(ServerInfo)}
        /// </summary>
        private ServerInfo ServerInfo { get; set; }

        public bool HasDatabaseInfo
        {
            get 
            { 
                return !(Io == null);
            }
        }
    }
}
