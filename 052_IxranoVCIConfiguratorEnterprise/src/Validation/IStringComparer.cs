/*
 * Contract for objects that supply a string through a single parameterless GetString call.
 */
namespace Ixrano.VCIConfigurator.Enterprise.Validation
{
    public interface IStringComparer
    {
        string GetString();
    }
}
