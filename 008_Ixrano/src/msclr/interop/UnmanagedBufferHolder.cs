/*
 * Holds a pointer to an unmanaged signed-byte buffer and passes it to Module1.qa on disposal when
 * it is non-null. Both paths of Dispose(bool) reach that call, one directly and one through
 * ReleaseBuffer. The public Dispose takes the disposing path and then suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal class UnmanagedBufferHolder : context_node_base, IDisposable
    {
        private unsafe sbyte* _ptr;

        private unsafe void ReleaseBuffer()
        {
            sbyte* ptr = _ptr;
            if (ptr != null)
            {
                Module1.qa(ptr);
            }
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                sbyte* ptr = _ptr;
                if (ptr != null)
                {
                    Module1.qa(ptr);
                }
            }
            else
            {
                ReleaseBuffer();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
