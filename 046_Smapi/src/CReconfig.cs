/*
 * Wraps a native sops.IReconfig pointer in a disposable object and formats a reconfiguration entry
 * as text. NativeReconfigHandle keeps the pointer and a disposed flag. Explicit disposal calls
 * Dispose7 and suppresses the finalizer, and the finalizer path calls TraceFinalize. CReconfig
 * forwards its Dispose override to that base and exposes the stored pointer through
 * NativeReconfigPointer.
 */
using System;
namespace Smapi
{
    internal partial class NativeReconfigHandle : IDisposable
    {
        public unsafe NativeReconfigHandle(sops.IReconfig* nativeInterface)
        {
            this._nativeInterface = nativeInterface;
            bool _disposed = (IntPtr)nativeInterface == IntPtr.Zero;
            this._disposed = _disposed;
        }
        public unsafe sops.IReconfig* _nativeInterface;
        public bool _disposed;
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Dispose7();
            }
            else
            {
                this.TraceFinalize();
            }
        }
        ~NativeReconfigHandle()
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
    internal partial class CReconfig : NativeReconfigHandle, ICReconfig
    {
        public unsafe CReconfig(sops.IReconfig* reconfig) : base(reconfig)
        {
        }
        /// <summary>
        /// Returns the same pointer the handle stores, so the caller shares it with this wrapper
        /// instead of getting its own.
        /// </summary>
        public unsafe sops.IReconfig* NativeReconfigPointer
        {
            get
            {
                return this._nativeInterface;
            }
        }
        public override string ToString()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.AppendFormat("Reconfiguration: {0}\r\n", this.Id);
            stringBuilder.AppendFormat("   Description: {0}\r\n", this.Description);
            stringBuilder.AppendFormat("   Status: {0:D}\r\n", this.Status);
            stringBuilder.AppendFormat("   Type: {0:D}\r\n", this.Type);
            stringBuilder.AppendFormat("   Value: {0}\r\n", this.Value);
            stringBuilder.Append("   Range:");
            // The first range value goes on the same line as "Range:" and each later value gets
            // its own line with a ": " prefix. For example, Range {"0", "10"} gives " Range: 0",
            // then a line break, then "        : 10".
            bool first = true;
            foreach (string value in this.Range)
            {
                if (first)
                {
                    stringBuilder.AppendFormat(" {0}", value);
                    first = false;
                }
                else
                {
                    stringBuilder.AppendFormat("\r\n        : {0}", value);
                }
            }
            // This closes the range line even when Range is empty, so the output then shows "
            // Range:" followed directly by a line break.
            stringBuilder.Append("\r\n");
            stringBuilder.AppendFormat("   Resolution: {0}\r\n", this.Resolution);
            stringBuilder.AppendFormat("   Unit: {0}", this.Unit);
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
