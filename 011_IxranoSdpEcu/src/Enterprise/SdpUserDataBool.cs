namespace Ixrano.Sdp.Ecu.Enterprise
{
    #region Using directives

    using System;
    using Ecu.Facade;
    using ScommWrapper;

    #endregion

    /// <summary>
    /// Override SdpUserData and convert the string value into a boolean value.
    /// </summary>
    public sealed class SdpUserDataBool : SdpUserData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SdpUserDataBool"/> class.
        /// </summary>
        /// <param name="userData">The user data.</param>
        public SdpUserDataBool(IcsUserData userData)
            : base(userData)
        {
        }

        /// <summary>
        /// Gets the current user value.
        /// </summary>
        public bool Value
        {
            get
            {
                // Convert.ToBoolean returns false for a null string; any text other than "True" or
                // "False", ignoring case and surrounding whitespace, throws a FormatException.
                return Convert.ToBoolean(UserData.Value);
            }
        }
    }
}
