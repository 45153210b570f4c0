/*
 * Wraps a native sops.IVersion pointer in a disposable object and formats a version record as
 * multi-line text. NativeVersionHandle stores the pointer and a disposed flag. Explicit disposal
 * calls Dispose6 and suppresses the finalizer, and finalization calls TraceFinalize. CVersion
 * forwards its Dispose override to that base, and ToString reads its values through properties.
 */
using System;
namespace Smapi
{
    internal partial class NativeVersionHandle : IDisposable
    {
        public unsafe NativeVersionHandle(sops.IVersion* nativeInterface)
        {
            this._nativeInterface = nativeInterface;
            // A null pointer marks the handle as disposed from the start.
            bool _disposed = (IntPtr)nativeInterface == IntPtr.Zero;
            this._disposed = _disposed;
        }
        public unsafe sops.IVersion* _nativeInterface;
        public bool _disposed;
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Dispose6();
            }
            else
            {
                this.TraceFinalize();
            }
        }
        ~NativeVersionHandle()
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
    internal partial class CVersion : NativeVersionHandle, ICVersion
    {
        public unsafe CVersion(sops.IVersion* version) : base(version)
        {
        }
        public override string ToString()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            // D accepts integer and enum values and writes plain decimal digits with no
            // separators, so 1234 prints as 1234.
            stringBuilder.AppendFormat("Version: {0:D}\r\n", this.VersionNo);
            stringBuilder.AppendFormat("   USB key: {0:D}\r\n", this.UsbKey);
            // X2 gives at least two uppercase hex digits, so an ID of 5 prints as 0x05 and 255
            // prints as 0xFF.
            stringBuilder.AppendFormat("   App ID: 0x{0:X2}\r\n", this.ApplicationId);
            stringBuilder.AppendFormat("   App Version: {0:D}\r\n", this.ApplicationVersion);
            stringBuilder.AppendFormat("   Date: {0}\r\n", this.Date);
            stringBuilder.AppendFormat("   Type: {0:D}\r\n", this.Type);
            stringBuilder.AppendFormat("   Id: {0:D}\r\n", this.Id);
            stringBuilder.AppendFormat("   Old value: {0}\r\n", this.OldValue);
            stringBuilder.AppendFormat("   New value: {0}\r\n", this.NewValue);
            stringBuilder.AppendFormat("   Affected ECUs: {0}", this.AffectedEcus);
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
