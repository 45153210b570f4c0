/*
 * Names four tasks with implicit values 0 to 3, so reordering them changes their numbers.
 */
namespace Ixrano.Sdp.Scomm.Hardware.Enterprise.VCISupervision
{
    public enum TaskName
    {
        DiscoverNetworkVcisPlusFavorites,
        TryToConnectToNetworkVci,
        ReinstallVCIFirmware,
        LocateVCIHardware
    }
}
