/*
 * Wraps a native sops.IServerInfo pointer in a disposable object and formats a one-line server
 * summary. NativeServerInfoHandle holds the pointer and a disposed flag. Explicit disposal calls
 * Dispose8 and suppresses the finalizer, and finalization calls TraceFinalize. CServerInfo
 * forwards disposal to that base and exposes the pointer as NativeServerInfoPointer.
 */
using System;
namespace Smapi
{
    internal partial class NativeServerInfoHandle : IDisposable
    {
        public unsafe NativeServerInfoHandle(sops.IServerInfo* nativeInterface)
        {
            this._nativeInterface = nativeInterface;
            bool _disposed = (IntPtr)nativeInterface == IntPtr.Zero;
            this._disposed = _disposed;
        }
        public unsafe sops.IServerInfo* _nativeInterface;
        public bool _disposed;
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Dispose8();
            }
            else
            {
                this.TraceFinalize();
            }
        }
        ~NativeServerInfoHandle()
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
    internal partial class CServerInfo : NativeServerInfoHandle, ICServerInfo
    {
        public unsafe CServerInfo(sops.IServerInfo* serverInfo) : base(serverInfo)
        {
        }
        public unsafe sops.IServerInfo* NativeServerInfoPointer
        {
            get
            {
                return this._nativeInterface;
            }
        }
        public override string ToString()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.AppendFormat("Server: {0}:   0x{1:X2},   {2},", this.FamilyName, this.CANAddress, this.EcuName);
            // Pads with spaces so the spare part number starts at column 32. For example, the
            // prefix "Server: ABC:   0x1A,   XYZ," is 27 characters long and gets 5 spaces. A
            // prefix of 32 or more characters gets none, because Math.Max clamps the count to 0,
            // so the part number then follows it directly.
            stringBuilder.Append(new string(' ', Math.Max(0, 32 - stringBuilder.Length)));
            stringBuilder.Append(this.SparePartNumber);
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
