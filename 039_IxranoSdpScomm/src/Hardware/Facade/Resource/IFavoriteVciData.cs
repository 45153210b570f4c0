/*
 * A read-only favorite entry that holds only a configured name and a serial number.
 */
namespace Ixrano.Sdp.Scomm.Hardware.Facade.Resource
{
    public interface IFavoriteVciData
    {
        string ConfiguredName { get; }

        string SerialNumber { get; }
    }
}
