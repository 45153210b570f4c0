/*
 * Starts a firmware reinstall asynchronously and reports completion through a
 * TaskCompletedDelegate.
 */
namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    public interface IVCIFirmwareInstaller
    {
        void ReinstallVCIFirmwareAsync(TaskCompletedDelegate t);
    }
}
