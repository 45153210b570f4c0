namespace Ixrano.Sdp.ScommWrapper
{
    /// <summary>
    /// This class wraps an ICS_ECU_ID struct, an represents information on the ecu id to use in communications
    /// </summary>
    public partial class IcsEcuId
    {
        /// <summary>
        /// The native ICS_ECU_ID value
        /// </summary>
        private unsafe ICS_ECU_ID *_ecuId;
        /// <summary>
        /// Create anew IcsEcuId based on a native ICS_ECU_ID* object.
        /// </summary>
        /// <param name="ecuId"> a native ICS_ECU_ID* value to represent with this class </param>
        public unsafe IcsEcuId(ICS_ECU_ID *ecuId) {
            // The pointer is stored without being copied or owned; the native ICS_ECU_ID must
            // outlive this wrapper.
            _ecuId = ecuId;
        }
    }
}
