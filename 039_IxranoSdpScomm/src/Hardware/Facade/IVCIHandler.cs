/*
 * VCI hardware access layered on IHwHandler, covering channel count and selection, health checks,
 * library reinit, ping and hardware location. It also has getters for info strings, connection
 * type, channel quality and round-trip time.
 */
namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    public interface IVCIHandler : IHwHandler
    {
        short NrOfVCIChannels();

        void SetVCIChannel(short channelNr);

        bool IsIxranoVCI();

        bool IsCanPowerConnectedToVCI();

        bool HasVCICanFrames();

        bool IsVCIFirmwareUpdated();

        bool IsVCIDriversUpdated();

        void ReinitVCILibrary();

        uint PingVCI(uint timeoutTime);

        void LocateVCIHardware();

        void LocateVCIHardwareAsync(TaskCompletedDelegate t);

        /// <summary>
        /// Bundles the values that the separate getters below also return into one IVCIInfo.
        /// </summary>
        IVCIInfo GetVCIInfo();

        string GetVCIInformationVersion();

        short GetVCIChannelNumber();

        string GetChannelName();

        string GetSerialNumber();

        string GetFirmwareRevision();

        string GetHardwareRevision();

        string GetInterfaceIdentity();

        string GetApiProductVersion();

        string GetApiDllVersion();

        string GetDriverProductVersion();

        string GetDriverDllVersion();

        string GetConfiguredName();

        ConnectionType GetConnectionType();

        string GetConnectionTypeStr();

        /// <summary>
        /// ChannelQuality and RoundTripTime are ulong here but uint in IVCIInfo, so copying them
        /// into it needs a narrowing cast.
        /// </summary>
        ulong GetChannelQuality();

        string GetChannelQualityStr();

        ulong GetRoundTripTime();

        void TimeConsumingTestMethod();
    }
}
