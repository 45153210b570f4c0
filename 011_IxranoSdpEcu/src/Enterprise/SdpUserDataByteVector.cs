namespace Ixrano.Sdp.Ecu.Enterprise
{
    #region Using directives

    #region System/Windows


    #endregion

    #region External references

    using Ecu.Facade;
    using Ecu.Facade.Resource;
    using ScommWrapper;

    #endregion
    #endregion

    /// <summary>
    /// Override SdpUserData and convert the byte vector into a string value.
    /// </summary>
    public sealed class SdpUserDataByteVector : SdpUserData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SdpUserDataByteVector"/> class.
        /// </summary>
        /// <param name="userData">The user data.</param>
        public SdpUserDataByteVector(IcsUserData userData)
            : base(userData)
        {
        }

        /// <summary>
        /// Gets the current user value as string.
        /// </summary>
        public string Value
        {
            get
            {
                return UserData.Value;
            }
        }

        /// <summary>
        /// Gets the current user value as a byte array.
        /// </summary>
        public byte[] RawValue
        {
            get
            {
                return UserData.RawData;
            }
        }

        ///<inheritdoc/>
        public override string ToString()
        {
            // Null is returned as an empty string so the result can be shown or joined without a
            // check.
            if (Value == null)
            {
                return string.Empty;
            }

            return Value;
        }
    }
}
