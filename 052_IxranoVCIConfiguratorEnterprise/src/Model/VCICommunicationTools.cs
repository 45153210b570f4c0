/*
 * Static pass-throughs to the shared ScommManager singleton, which is created, with its hardware
 * interface, on first access.
 */
using System.Collections.Generic;

namespace Ixrano.VCIConfigurator.Enterprise.Model
{
    public class VCICommunicationTools
    {
        public static Dictionary<short, string> GetConfigurableVCIChannels()
        {
            return ScommManager.Instance.GetConfigurableVCIChannels();
        }

        /// <summary>
        /// Gives false and four null outputs if reading VCI info throws a hardware error.
        /// </summary>
        public static bool GetNameAndIdOfConnectedVCI(out string configuredName, out string id, out string logicalName, out string serialNo)
        {
            return ScommManager.Instance.GetNameAndIdOfConnectedVCI(out configuredName, out id, out logicalName, out serialNo);
        }        
    }
}
