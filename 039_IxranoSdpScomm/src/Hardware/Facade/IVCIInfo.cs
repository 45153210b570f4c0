/*
 * A snapshot of VCI details in which every member is getter-only, so consumers cannot change it
 * through this interface.
 */
namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    public interface IVCIInfo
    {
        string VCIInformationVersion { get; }

        short VCIChannelNumber { get; }

        /// <summary>
        /// The text form, kept alongside the short VCIChannelNumber.
        /// </summary>
        string VCIChannelNumberStr { get; }

        string ChannelName { get; }

        string SerialNumber { get; }

        string FirmwareRevision { get; }

        string HardwareRevision { get; }

        string InterfaceIdentity { get; }

        string ApiProductVersion { get; }

        string ApiDllVersion { get; }

        string DriverProductVersion { get; }

        string DriverDllVersion { get; }

        string ConfiguredName { get; }

        ConnectionType VCIConnectionType { get; }

        /// <summary>
        /// This is uint, while IVCIHandler.GetChannelQuality and GetRoundTripTime return ulong.
        /// </summary>
        uint ChannelQuality { get; }

        string ChannelQualityStr { get; }

        uint RoundTripTime { get; }
    }
}
