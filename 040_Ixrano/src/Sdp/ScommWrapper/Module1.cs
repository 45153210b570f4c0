/*
 * Wraps raw pointers to native license and configuration handler structs in disposable managed
 * classes. Each class keeps one pointer field. Its static Marshal reinterprets an IntPtr as that
 * pointer type and passes it to the constructor, with no copy or null check. The two factory
 * classes can also take their pointer from Module1 getters, and their constructors are private, so
 * Marshal and those getters are their only entry points. Dispose() runs Dispose(true) and then
 * suppresses finalization.
 */
using System;
using Microsoft.VisualC;
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.ScommWrapper {
    public partial class IcsLicenseHandler : IDisposable
    {
        /// <summary>
        /// The native object this wrapper refers to; the constructor sets it once, and the wrapper
        /// neither allocates nor copies it.
        /// </summary>
        private unsafe ICS_LicenseHandler* _licenseHandler;


        /// <summary>
        /// Reinterprets the address directly, so IntPtr.Zero gives a wrapper holding a null pointer
        /// rather than an error.
        /// </summary>
        public static IcsLicenseHandler Marshal(IntPtr @from)
        {
            unsafe
            {
                return new IcsLicenseHandler((ICS_LicenseHandler*)from.ToPointer());
            }
        }

        /// <summary>
        /// Stores the pointer as given, so several wrappers built from the same address share one
        /// native object.
        /// </summary>
        public unsafe IcsLicenseHandler(ICS_LicenseHandler* licenseHandler)
        {
            _licenseHandler = licenseHandler;
        }



        public void Dispose() // Implement IDisposable
        {
            Dispose(true);
            // Called after Dispose(true) so the garbage collector skips any finalizer for an
            // object that has already been cleaned up.
            GC.SuppressFinalize(this);
        }
    }


    public partial class IcsLicenses : IDisposable
    {
        private unsafe ICS_Licenses* _licenses;


        public static IcsLicenses Marshal(IntPtr @from)
        {
            unsafe
            {
                return new IcsLicenses((ICS_Licenses*)from.ToPointer());
            }
        }

        public unsafe IcsLicenses(ICS_Licenses* licenses)
        {
            _licenses = licenses;
        }

        /// <summary>
        /// A true argument selects ReleaseManaged and false selects ReleaseNative, so exactly one
        /// of the two runs per call.
        /// </summary>
        protected virtual void Dispose(bool s)
        {
            if (s)
            {
                this.ReleaseManaged();
            }
            else
            {
                this.ReleaseNative();
            }
        }

        public void Dispose() // Implement IDisposable
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }


    public partial class IcsLicenseUpdate : IDisposable
    {
        private unsafe ICS_LicenseUpdate* _licenseUpdate;


        public static IcsLicenseUpdate Marshal(IntPtr @from)
        {
            unsafe
            {
                return new IcsLicenseUpdate((ICS_LicenseUpdate*)from.ToPointer());
            }
        }

        public unsafe IcsLicenseUpdate(ICS_LicenseUpdate* licenseUpdate)
        {
            _licenseUpdate = licenseUpdate;
        }

        /// <summary>
        /// Returns the stored pointer unchanged, letting callers hand the same native object back
        /// to native code.
        /// </summary>
        public unsafe ICS_LicenseUpdate* GetNativeLicenseUpdate
        {
            get
            {
                return _licenseUpdate;
            }
        }

        /// <summary>
        /// Same branching as IcsLicenses: true runs ReleaseManaged and false runs ReleaseNative.
        /// </summary>
        protected virtual void Dispose(bool s)
        {
            if (s)
            {
                this.ReleaseManaged();
            }
            else
            {
                this.ReleaseNative();
            }
        }

        public void Dispose() // Implement IDisposable
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }


    public partial class IcsLicenseHandlerFactory : IDisposable
    {
        private unsafe ICS_LicenseHandlerFactory* _licenseHandlerFactory;


        public static IcsLicenseHandlerFactory Marshal(IntPtr @from)
        {
            unsafe
            {
                return new IcsLicenseHandlerFactory((ICS_LicenseHandlerFactory*)from.ToPointer());
            }
        }

        public static IcsLicenseHandlerFactory GetManagedLicenseHandlerFactory()
        {
            unsafe
            {
                // Each call builds a new wrapper around whatever pointer
                // Module1.GetLicenseHandlerFactory returns, so repeated calls may wrap the same
                // native factory.
                return new IcsLicenseHandlerFactory(Module1.GetLicenseHandlerFactory());
            }
        }

        /// <summary>
        /// Private, so outside code gets instances only through Marshal or
        /// GetManagedLicenseHandlerFactory.
        /// </summary>
        private unsafe IcsLicenseHandlerFactory(ICS_LicenseHandlerFactory* licenseHandlerFactory)
        {
            _licenseHandlerFactory = licenseHandlerFactory;
        }

        public void Dispose() // Implement IDisposable
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }


    public partial class IcsScommConfigurationHandler : IDisposable
    {
        private unsafe ICS_SCOMMConfigurationHandler* _configurationHandler;


        public static IcsScommConfigurationHandler Marshal(IntPtr @from)
        {
            unsafe
            {
                return new IcsScommConfigurationHandler((ICS_SCOMMConfigurationHandler*)from.ToPointer());
            }
        }

        public unsafe IcsScommConfigurationHandler(ICS_SCOMMConfigurationHandler* configurationHandler)
        {
            _configurationHandler = configurationHandler;
        }

        public void Dispose() // Implement IDisposable
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }


    public partial class IcsScommConfigurationHandlerFactory : IDisposable
    {
        private unsafe ICS_SCOMMConfigurationHandlerFactory* _scommConfigurationHandlerFactory;


        public static IcsScommConfigurationHandlerFactory Marshal(IntPtr @from)
        {
            unsafe
            {
                return new IcsScommConfigurationHandlerFactory((ICS_SCOMMConfigurationHandlerFactory*)from.ToPointer());
            }
        }

        public static IcsScommConfigurationHandlerFactory GetManagedScommConfigurationHandlerFactory()
        {
            unsafe
            {
                // Same pattern as the license factory: each call makes a fresh wrapper around the
                // pointer from Module1.GetSCOMMConfigurationHandlerFactory.
                return new IcsScommConfigurationHandlerFactory(Module1.GetSCOMMConfigurationHandlerFactory());
            }
        }

        private unsafe IcsScommConfigurationHandlerFactory(ICS_SCOMMConfigurationHandlerFactory* licenseHandlerFactory)
        {
            _scommConfigurationHandlerFactory = licenseHandlerFactory;
        }

        public void Dispose() // Implement IDisposable
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
