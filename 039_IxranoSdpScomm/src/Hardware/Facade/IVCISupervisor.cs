/*
 * Controls VCI supervision through start, stop, pause, resume and a timed error recovery. It also
 * declares delegate types for VCIInfoType notices, error messages and VCIConnectionState changes.
 */
using Ixrano.Sdp.Scomm.Hardware.Enterprise.VCISupervision;

namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    /// <summary>
    /// Values are implicit, starting at 0 for LostConnectionWithVCI, so reordering members changes
    /// their numbers.
    /// </summary>
    public enum VCIInfoType
    {
        LostConnectionWithVCI,
        TryingToRecoverLostConnection,
        ReinitializingVCILibrary,
        VCIConnectionRecovered,
        LowChannelQuality,
        VehicleConnectionRecovered,
        DifferentVCIIdentified
    }

    public delegate void VCIInfoHandler(VCIInfoType vciInfo);

    public delegate void VCIErrorHandler(string message);

    public delegate void VCIStateChangedHandler(VCIConnectionState state);

    public interface IVCISupervisor
    {
        int UID { get; }

        void StartVCISupervision();

        void StopVCISupervision();

        void PauseVCISupervision();

        void ResumeVCISupervision();

        bool RecoverVCIError(uint timeout);
    }
}
