/*
 * Wraps a raw pointer to a native ICS_DefaultECU structure; Marshal reinterprets an IntPtr as that
 * pointer and builds the wrapper around it, and the Dispose methods choose between two release
 * routines.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsDefaultEcu : IDisposable
    {
        public static unsafe IcsDefaultEcu Marshal(IntPtr from)
        {
            // The IntPtr is only reinterpreted as a typed pointer; no data is copied or validated
            // here.
            return new IcsDefaultEcu((ICS_DefaultECU*)from.ToPointer());
        }

        public unsafe IcsDefaultEcu(ICS_DefaultECU* cECU)
        {
            _defaultECU = cECU;
        }

        private unsafe ICS_DefaultECU* _defaultECU = null;

        private void ReleaseManagedResources()
        {
        }

        private void ReleaseUnmanagedResources()
        {
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Managed cleanup runs when disposing is true, and the unmanaged branch only when it
            // is false.
            if (disposing)
            {
                ReleaseManagedResources();
            }
            else
            {
                ReleaseUnmanagedResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
