namespace Ixrano.Sdp.Ecu.Enterprise
{
    #region Using directives

    using Ecu.Facade;
    using ScommWrapper;

    #endregion

    /// <summary>
    /// Override SdpUserData and convert the string value into a decimal value.
    /// </summary>
    public sealed class SdpUserDataDecimal : SdpUserData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SdpUserDataDecimal"/> class.
        /// </summary>
        /// <param name="userData">The user data.</param>
        public SdpUserDataDecimal(IcsUserData userData)
            : base(userData)
        {
        }

        /// <summary>
        /// Gets the current user value.
        /// </summary>
        public decimal Value
        {
            get
            {
                return SdpConvert.ToDecimal(UserData.Value);
            }
        }
    }
}
