/*
 * Reports the outcome of a configuration attempt: a success flag plus a code that tells a wrong
 * password apart from other failures.
 */
namespace Ixrano.VCIConfigurator.Enterprise
{
    public enum ResultCode
    {
        OK,
        WrongConfigurationPassword,
        UnknownError
    }

    public struct VCIConfigurationResult
    {
        public bool Success;
        public ResultCode Code;
    }
}
