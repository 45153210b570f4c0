using System;
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// Base of the readers that let native request handlers report performed requests. The native
    /// listener holds a handle to this object and is made the first time NativePtr is asked for.
    /// </summary>
    public abstract class ServerRequestListener : IServerRequestListener, IDisposable
    {
        private unsafe Native.ServerRequestListener* _listener;

        public virtual IntPtr NativePtr
        {
            get
            {
                unsafe
                {
                    if (_listener == null)
                    {
                        _listener = Module1.NewServerRequestListener(GCHandle.ToIntPtr(GCHandle.Alloc(this)).ToInt32());
                    }
                    return new IntPtr(_listener);
                }
            }
        }

        /// <summary>
        /// Called back by the native listener with the names of the performed requests.
        /// </summary>
        internal unsafe virtual void RequestPerformed(std.BagBase* requests, std.hc* exceptions)
        {
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            if (_listener != null)
            {
                Module1.DeleteServerRequestListener(_listener);
                _listener = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
