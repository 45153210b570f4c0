/*
 * Holds a pointer to a native licence so it can be passed around as a managed object.
 * IcsProductFactory reads the pointer back through NativeLicense when creating a product.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.ScommWrapper
{
    /// <summary>
    /// A SCOMM licence; the product factory creates SCOMM only for a licence the library accepts.
    /// </summary>
    public class IcsLicense : IDisposable
    {
        private unsafe ICS_License* _license;

        public static unsafe IcsLicense Marshal(IntPtr from)
        {
            // Reinterprets the raw address as a licence pointer.
            return new IcsLicense((ICS_License*)from.ToPointer());
        }

        public unsafe IcsLicense(ICS_License* license)
        {
            _license = license;
        }

        internal unsafe ICS_License* NativeLicense
        {
            get { return _license; }
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Disposing only clears the pointer; nothing is freed here.
            _license = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
