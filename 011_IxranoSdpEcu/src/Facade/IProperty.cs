/*
 * Base for properties, giving the resource description behind each one.
 */
namespace Ixrano.Sdp.Ecu.Facade
{
    public interface IProperty
    {
        Resource.IProperty Resource { get; }

        string ToString();
    }
}
