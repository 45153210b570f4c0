/*
 * Mutable holder for the two connect window display flags that IConnectWindowSettings exposes.
 */
using Ixrano.Sdp.Scomm.Hardware.Facade;

namespace Ixrano.Sdp.Scomm.Hardware.Enterprise.VCIConnectWireless
{
    internal sealed class ConnectWindowSettings : IConnectWindowSettings
    {
        public bool ShowOnlyFavorites { get; set; }

        public bool ShowUsedVcisToo { get; set; }
    }
}
