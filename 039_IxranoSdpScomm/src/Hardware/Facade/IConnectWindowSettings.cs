/*
 * Two display flags for the connect window, matching IConnectWirelessWindowSettings member for
 * member as a separate type.
 */
namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    public interface IConnectWindowSettings
    {
        bool ShowOnlyFavorites { get; set; }

        bool ShowUsedVcisToo { get; set; }
    }
}
