/*
 * Exception type with no members beyond those inherited from Exception.
 */
using System;

namespace Ixrano.VCIConfigurator.Enterprise.Validation
{
    public class VCIConfigValidationException : Exception
    {
    }
}
