/*
 * One IO as seen by clients: its server, its user data, its resource description, and the physical
 * quantity and units of its value.
 */
using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.Measurement.Facade.Resource;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface IIO
    {
        ISdpServer SdpServer { get; }
        ISdpUserData SdpUserData { get; }
        Ecu.Facade.Resource.IIO Io { get; }
        IPhysicalQuantity PhysicalQuantity { get; }
        IUnit ScommUnit { get; }
        IUnit Unit { get; }

        string ToString();
    }
}
