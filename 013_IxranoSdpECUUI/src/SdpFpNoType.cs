namespace Ixrano.Sdp.ECU.UI
{
    using Ecu.Enterprise;

    using Ixrano.Sdp.Ecu.Facade;

    /// <summary>
    /// Specialized type of SdpFp, uses unknown type.
    /// </summary>
    public class SdpFpNoType : SdpFp
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SdpFpNoType"/> class.
        /// </summary>
        /// <param name="enterprise">Sdpfp enterprise object.</param>
        public SdpFpNoType(ISdpFp enterprise)
            : base(enterprise)
        {
        }

        /// <summary>
        /// This function shall not be used for SdpFpNoType.
        /// </summary>
        public override void SetValue()
        {
            // This function shall not be used.
            // No SdpFp type may be assigned values.
        }

        /// <summary>
        /// This function shall not be used for SdpFpNoType.
        /// </summary>
        public override void SetPropertyStatus()
        {
            // This function shall not be used.
            // No SdpFp type may be assigned values.
        }

        /// <summary>
        /// This function shall not be used for SdpFpNoType.
        /// </summary>
        public override void Revert()
        {
            // This function shall not be used.
            // No SdpFp type may be assigned values.
        }
    }
}
