/*
 * Describes a network VCI through identity strings, addresses, connection flags and two enum
 * states, together with the IcsNetworkVCI it wraps. It also compares itself with a stored favorite
 * entry.
 */
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.Scomm.Hardware.Facade.Resource;


namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    /// <summary>
    /// Both enums start with an UNKNOWN member at value 0, which is also what an unset field holds.
    /// </summary>
    public enum NetworkVciAccessability
    {
        VCI_ACCESS_UNKNOWN,
        VCI_ACCESS_PUBLIC,
        VCI_ACCESS_PROTECTED,
        VCI_ACCESS_PRIVATE
    }

    public enum NetworkVciUsage
    {
        VCI_USAGE_UNKNOWN,
        VCI_USAGE_FREE,
        VCI_USAGE_REMOTE,
        VCI_USAGE_USB,
        VCI_USAGE_CONFIG
    }

    public interface INetworkVci
    {
        IcsNetworkVCI GetWrappedObject { get; }

        string ConfiguredName { get; set; }

        string EANNumber { get; set; }

        string SerialNumber { get; set; }

        string FirmwareVersion { get; set; }

        string DeviceIpAddress { get; set; }

        string ClientIpAddress { get; set; }

        bool IsIxranoVci { get; set; }

        /// <summary>
        /// Only the password length is exposed here; the password text is passed separately to
        /// SetNetworkVCIConnectionPassword.
        /// </summary>
        uint ConnectionPasswordLength { get; set; }

        bool RequestConnection { get; set; }

        bool IsStored { get; set; }

        NetworkVciAccessability Accessability { get; set; }

        NetworkVciUsage Usage { get; set; }

        bool IsFavorite { get; set; }

        bool IsActive { get; set; }

        /// <summary>
        /// IFavoriteVciData carries only ConfiguredName and SerialNumber, so those are the only
        /// favorite fields a comparison can read.
        /// </summary>
        bool CompareNetworkVciWithFavoriteVci(IFavoriteVciData fVci);
    }
}
