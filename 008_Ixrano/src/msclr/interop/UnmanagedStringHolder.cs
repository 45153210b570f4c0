/*
 * Copies a managed string into a block of UTF-16 characters on the unmanaged global heap, gives
 * the caller a char pointer to it, and frees the block on disposal. marshal_context disposes
 * holders in its cleanup list when it is disposed, so the pointer is valid only until then.
 */
using System;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal class UnmanagedStringHolder : context_node_base, IDisposable
    {
        private IntPtr _ip;

        public unsafe UnmanagedStringHolder(char** _to_object, string _from_object)
        {
            // A null string yields IntPtr.Zero, so the caller receives a null pointer and disposal
            // frees nothing.
            IntPtr ip = Marshal.StringToHGlobalUni(_from_object);
            _ip = ip;
            *_to_object = (char*)_ip.ToPointer();
        }

        private void ReleaseString()
        {
            // _ip is reset after freeing, so disposing twice frees the block once.
            if (_ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ip);
                _ip = IntPtr.Zero;
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Same release as ReleaseString, done inline for explicit disposal.
                if (_ip != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(_ip);
                    _ip = IntPtr.Zero;
                }
            }
            else
            {
                ReleaseString();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
