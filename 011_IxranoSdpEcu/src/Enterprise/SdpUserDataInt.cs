using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    /// <summary>
    /// The ixrano specific communication USER DATA object.
    /// </summary>
    public sealed class SdpUserDataInt : SdpUserData
    {
        /// <summary>
        /// Initializes a new instance of the SdpUserDataInt class.
        /// </summary>
        /// <param name="userData">The ICs user data.</param>
        public SdpUserDataInt(IcsUserData userData) : base(userData)
        { }

        /// <summary>
        /// Gets the value as an integer.
        /// </summary>
        public long Value
        {
            // Convert.ToInt64 throws on non-numeric text or on values out of range. Fractional
            // values are rounded to the nearest even integer, e.g. 2.5 becomes 2.
            get { return System.Convert.ToInt64(UserData.Value); }
        }
    }
}
