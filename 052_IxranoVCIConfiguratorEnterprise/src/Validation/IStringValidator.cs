/*
 * Contract for checks that accept or reject a string, returning true when it passes.
 */
namespace Ixrano.VCIConfigurator.Enterprise.Validation
{
    interface IStringValidator
    {
        bool Validate(string value);
    }
}
