/*
 * Describes one discrete value by name, display name, Scomm id and image path.
 */
namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    public interface IDiscreteValue
    {
        string Name { get; }
        string NamePresentation { get; }
        string ScommId { get; }
        string ImagePath { get; }
    }
}
