/*
 * Wraps a native sops.INativeRtd pointer in a disposable object and formats it as a name/value
 * line. NativeRtdHandle stores the pointer and a disposed flag. Explicit disposal calls Dispose9
 * and suppresses the finalizer, and finalization calls TraceFinalize. Rtd forwards its Dispose
 * override to that base.
 */
using System;
namespace Smapi
{
    internal partial class NativeRtdHandle : IDisposable
    {
        public unsafe NativeRtdHandle(sops.INativeRtd* nativeInterface)
        {
            this._nativeInterface = nativeInterface;
            bool _disposed = (IntPtr)nativeInterface == IntPtr.Zero;
            this._disposed = _disposed;
        }
        public unsafe sops.INativeRtd* _nativeInterface;
        public bool _disposed;
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Dispose9();
            }
            else
            {
                this.TraceFinalize();
            }
        }
        ~NativeRtdHandle()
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
    internal partial class Rtd : NativeRtdHandle, IRuntimeDatum
    {
        public unsafe Rtd(sops.INativeRtd* rtd) : base(rtd)
        {
        }
        public override string ToString()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            // {0,10} right-aligns the name in ten characters and never truncates it. A name "rpm"
            // prints as seven spaces and then "rpm", and a twelve-character name prints in full.
            stringBuilder.AppendFormat("Rtd {0,10}: {1}", this.Name, this.Value);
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
