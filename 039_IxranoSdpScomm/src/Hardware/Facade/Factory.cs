using Ixrano.Sdp.Scomm.Hardware.Enterprise;

namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    /// <summary>
    /// Represents the internal factory of hardware-domain.
    /// </summary>
    public sealed class Factory
    {
        /// <summary>
        /// Gets hardware-interface.
        /// </summary>
        /// <returns>Returns instance of type <cref see="IBSHardware"/> which represents the hardware-manager.</returns>
        public static IBSHardware GetHardwareManager()
        {
            // Every caller gets the same shared hardware manager instance, never a new one.
            return HwManager.Instance;
        }
    }
}
