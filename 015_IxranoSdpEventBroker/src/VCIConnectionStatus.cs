namespace Ixrano.Sdp.EventBroker
{
    /// <summary>
    /// The VCI connection state broadcast as "Hardware.VCIConnectionStatus".
    /// </summary>
    public class VCIConnectionStatus
    {
        public VCIConnectionType ConnectionType { get; set; }

        public string VCIName { get; set; }

        public bool NeedFirmwareUpdate { get; set; }
    }

    /// <summary>
    /// The parts name the same states differently (the supervisor NoVCI/Usb, the main window
    /// Unknown/Wired, SCOMMUI NotConnected), so those names share one value.
    /// </summary>
    public enum VCIConnectionType
    {
        NoVCI = 0,
        Usb = 1,
        Wireless = 2,
        NotConnected = NoVCI,
        Unknown = NoVCI,
        Wired = Usb,
    }

    /// <summary>
    /// The connection messages broadcast as "Hardware.ConnectionInfo". The supervisor and the main
    /// window name the same messages differently, so those names share one value.
    /// </summary>
    public enum ConnectionInfo
    {
        CommunicationLost = 0,
        VCIConnectionRecovered = 1,
        IdentificationTimeOut = 2,
        VehicleConnectionRecovered = 3,
        LowChannelQuality = 4,
        DifferentVciIdentified = 5,
        VCIConnectionLost = CommunicationLost,
        VCIConnectionOk = VCIConnectionRecovered,
        CanCommunicationLost = IdentificationTimeOut,
        CanCommunicationOK = VehicleConnectionRecovered,
        WirelessSignalPoor = LowChannelQuality,
    }
}
