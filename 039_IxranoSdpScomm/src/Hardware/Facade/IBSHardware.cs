/*
 * Hands out the USB key, VCI, wireless connect and config, supervision, connection-check and
 * firmware handlers, and takes three collaborators through write-only properties.
 */
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    public interface IBSHardware
    {
        IUSBKeyHandler GetUSBKeyHandler();

        IVCIHandler GetVCIHandler();

        IVCIConnectWirelessHandler GetVCIConnectWirelessHandler();

        IVCIConfigWirelessHandler GetVCIConfigHandler();

        IVCISupervisor GetVCISupervisor();

        IVCIConnectionChecker GetVCIConnectionChecker();

        IVCIFirmwareInstaller GetVCIFirmwareInstaller();

        /// <summary>
        /// These properties are write-only, so callers can inject these objects but never read them
        /// back.
        /// </summary>
        IcsHardware IcsHardware { set; }

        IScommMgr ScommMgr { set; }

        IProductIdentifier ProductIdentifier { set; }

        /// <summary>
        /// The interface does not extend IDisposable, so it cannot be used in a using statement.
        /// </summary>
        void Dispose();
    }
}
