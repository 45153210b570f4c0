/*
 * Gives several license and configuration wrappers their release steps. The Dispose(bool),
 * ReleaseManaged and ReleaseNative methods here only set the stored native pointer to null. In
 * IcsLicenses and IcsLicenseUpdate, ReleaseManaged reaches that step by calling ReleaseNative, so
 * either entry leaves the same state.
 */
namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsLicenseInUse
    {
        private void FinalizeCode_Mine()
        {
        }
    }

    public partial class IcsLicenseHandler
    {
        /// <summary>
        /// disposing is not read, so the disposing path and the non-disposing path end the same
        /// way.
        /// </summary>
        protected virtual unsafe void Dispose(bool disposing)
        {
            _licenseHandler = null;
        }
    }

    public partial class IcsLicenses
    {
        private void ReleaseManaged()
        {
            ReleaseNative();
        }

        private unsafe void ReleaseNative()
        {
            _licenses = null;
        }
    }

    public partial class IcsLicenseUpdate
    {
        private void ReleaseManaged()
        {
            ReleaseNative();
        }

        private unsafe void ReleaseNative()
        {
            _licenseUpdate = null;
        }
    }

    public partial class IcsLicenseHandlerFactory
    {
        protected virtual unsafe void Dispose(bool disposing)
        {
            _licenseHandlerFactory = null;
        }
    }

    public partial class IcsScommConfigurationHandler
    {
        protected virtual unsafe void Dispose(bool disposing)
        {
            _configurationHandler = null;
        }
    }

    public partial class IcsScommConfigurationHandlerFactory
    {
        protected virtual unsafe void Dispose(bool disposing)
        {
            _scommConfigurationHandlerFactory = null;
        }
    }
}
