/*
 * Copies a native VCI info record into read-only properties at construction. Along the way it
 * turns the version and channel number into strings, builds a channel-quality text and maps the
 * native connection-type code onto the ConnectionType enum. A null record leaves the connection
 * type Undefined, the channel-number text empty and every other property at its default. Nothing
 * changes afterwards, because every setter is private.
 */
using Ixrano.Sdp.Scomm.Hardware.Facade;
using Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Scomm.Hardware.Enterprise
{
    /// <summary>
    /// Represents the remote-vci-implementation of IVCIInfo.
    /// </summary>
    internal class VCIInfo : IVCIInfo
    {
        #region Public Properties
        #region Implementations

        public string VCIInformationVersion { get; private set; }
        public short VCIChannelNumber { get; private set; }
        public string VCIChannelNumberStr { get; private set; }
        public string ChannelName { get; private set; }
        public string SerialNumber { get; private set; }
        public string FirmwareRevision { get; private set; }
        public string HardwareRevision { get; private set; }
        public string InterfaceIdentity { get; private set; }
        public string ApiProductVersion { get; private set; }
        public string ApiDllVersion { get; private set; }
        public string DriverProductVersion { get; private set; }
        public string DriverDllVersion { get; private set; }
        public string ConfiguredName { get; private set; }
        public ConnectionType VCIConnectionType { get; private set; }
        public uint ChannelQuality { get; private set; }
        public string ChannelQualityStr { get; private set; }
        public uint RoundTripTime { get; private set; }

        #endregion
        #endregion

        /// <summary>
        /// Initializes a new instance of type VCIInfo.
        /// </summary>
        /// <param name="vciInfo">The IcsVCIInfo to wrap and represent as IVCIInfo</param>
        public VCIInfo(IcsVCIInfo vciInfo)
        {
            // default:
            VCIConnectionType = ConnectionType.Undefined;
            // This starts empty rather than null, so a null record shows a blank channel number;
            // the other strings stay null in that case.
            VCIChannelNumberStr = "";

            if (vciInfo != null)
            {
                // The version is stored as text via ToString, so its format is whatever the native
                // type produces.
                VCIInformationVersion = vciInfo.Version.ToString();
                VCIChannelNumber = vciInfo.Channel;
                VCIChannelNumberStr = vciInfo.Channel.ToString();
                ChannelName = vciInfo.Name;
                SerialNumber = vciInfo.SerialNo;
                FirmwareRevision = vciInfo.FirmwareRevision;
                HardwareRevision = vciInfo.HardwareRevision;
                InterfaceIdentity = vciInfo.Id;
                ApiProductVersion = vciInfo.ApiProductVersion;
                ApiDllVersion = vciInfo.ApiDllVersion;
                DriverProductVersion = vciInfo.DriverProductVersion;
                DriverDllVersion = vciInfo.DriverDllVersion;
                ConfiguredName = vciInfo.ConfiguredName;
                ChannelQuality = vciInfo.ChannelQuality;
                RoundTripTime = vciInfo.RoundTripTime;

                // Quality is shown as an integer out of four: if the helper returns 3, the text is
                // "3 / 4".
                ChannelQualityStr = Tools.CalculateChannelQualityInt(ChannelQuality) + " / 4";

                // Each known native code maps to its enum member. Any other value falls back to
                // Undefined, the same result as a null record.
                switch (vciInfo.ConnectionType)
                {
                    case (int)CONNECTION_TYPE.CT_VIRTUAL:
                        VCIConnectionType = ConnectionType.Virtual;
                        break;
                    case (int)CONNECTION_TYPE.CT_LOCAL:
                        VCIConnectionType = ConnectionType.Local;
                        break;
                    case (int)CONNECTION_TYPE.CT_REMOTE:
                        VCIConnectionType = ConnectionType.Remote;
                        break;
                    case (int)CONNECTION_TYPE.CT_INTERNAL:
                        VCIConnectionType = ConnectionType.Internal;
                        break;
                    default:
                        VCIConnectionType = ConnectionType.Undefined;
                        break;
                }
            }
        }
    }
}
