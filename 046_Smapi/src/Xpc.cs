/*
 * Wraps a native sops.INativeXpc pointer in a disposable object and formats it as a name/value
 * line. NativeXpcHandle stores the pointer and a disposed flag. Explicit disposal calls Dispose4
 * and suppresses the finalizer, and finalization calls TraceFinalize. Xpc forwards its Dispose
 * override to that base.
 */
using System;
namespace Smapi
{
    internal partial class NativeXpcHandle : IDisposable
    {
        public unsafe NativeXpcHandle(sops.INativeXpc* nativeInterface)
        {
            this._nativeInterface = nativeInterface;
            bool _disposed = (IntPtr)nativeInterface == IntPtr.Zero;
            this._disposed = _disposed;
        }
        public unsafe sops.INativeXpc* _nativeInterface;
        public bool _disposed;
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Dispose4();
            }
            else
            {
                this.TraceFinalize();
            }
        }
        ~NativeXpcHandle()
        {
            this.Dispose(false);
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
namespace Smapi.Sops
{
    internal partial class Xpc : NativeXpcHandle, IExtendedParameter
    {
        public unsafe Xpc(sops.INativeXpc* xpc) : base(xpc)
        {
        }
        public override string ToString()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            // {0,10} pads the name on the left to ten characters without cutting longer names.
            // "temp" prints as six spaces and then "temp", followed by ": " and the value.
            stringBuilder.AppendFormat("Xpc {0,10}: {1}", this.Name, this.Value);
            return stringBuilder.ToString();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
