using Ixrano.Sdp.LogHandler;

namespace Ixrano.Sdp.Scomm.SCOMMUI.Facade
{
    /// <summary>
    /// Factory class for the Scomm-UI.
    /// </summary>
    public sealed class Factory
    {
        /// <summary>
        /// Gets the scomm-UI-manager.
        /// </summary>
        /// <returns> IUSSCOMM.</returns>
        public static IUSSCOMM GetSCOMMUIManager()
        {
            // Every caller shares the single SCOMMUIManager instance.
            Log.WriteDeveloperLogEvent("GetSCOMMUIManager called.");
            return SCOMMUIManager.Instance;
        }
    }
}
