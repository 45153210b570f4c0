namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    /// <summary>
    /// Hands out the handler for network (wireless) VCIs.
    /// </summary>
    public interface IVCIConfigWirelessHandler
    {
        IVCIConnectWirelessHandler GetWirelessHandler { get; }
    }
}
