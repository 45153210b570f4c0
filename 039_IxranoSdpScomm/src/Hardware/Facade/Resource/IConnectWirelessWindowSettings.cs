/*
 * Two stored display flags, matching IConnectWindowSettings member for member.
 */
namespace Ixrano.Sdp.Scomm.Hardware.Facade.Resource
{
    public interface IConnectWirelessWindowSettings
    {
        bool ShowOnlyFavorites { get; set; }

        bool ShowUsedVcisToo { get; set; }
    }
}
