using Smapi.Errors;

namespace Smapi.Utils
{
    /// <summary>
    /// The error of a member that this build of the SCOMM library does not carry out.
    /// </summary>
    internal static class Unsupported
    {
        public static HResultException Error
        {
            get { return new HResultException("Not supported by this SCOMM library.", ScommHResult.EN_NOTIMPL); }
        }
    }
}
