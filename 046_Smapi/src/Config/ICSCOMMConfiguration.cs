/*
 * Sets and reads a LicenseContainer choice; the enum is nested in the interface and uses Unknown
 * (-1) for no known value.
 */
namespace Smapi.Config
{
    using Smapi;
    using Smapi.Errors;

    public interface ICSCOMMConfiguration : ICBaseInterface
    {
        ScommHResult SetLicenseContainer(LicenseContainer licenseContainer);
        /// <summary>
        /// The value is passed by ref, so the caller must assign it before the call.
        /// </summary>
        ScommHResult GetLicenseContainer(ref LicenseContainer licenseContainer);

        public enum LicenseContainer
        {
            Unknown = -1,
            HASPSL = 2,
            HASPHL = 1,
            HASPH4 = 0
        }
    }
}
