/*
 * Wraps a native sops.IFingerPrint pointer in a disposable .NET object and renders its fields as
 * multi-line text. NativeFingerPrintHandle stores the pointer and a disposed flag and follows the
 * dispose pattern. An explicit Dispose runs Dispose(true), which calls Dispose5, and then
 * suppresses the finalizer. The finalizer runs Dispose(false), which calls TraceFinalize instead.
 * CFingerPrint hands its pointer to that base and overrides Dispose only to forward to it.
 */
using System;
namespace Smapi
{
    internal partial class NativeFingerPrintHandle : IDisposable
    {
        public unsafe NativeFingerPrintHandle(sops.IFingerPrint* nativeInterface)
        {
            this._nativeInterface = nativeInterface;
            // A null pointer starts the handle out as already disposed, and a non-null one starts
            // it live.
            bool _disposed = (IntPtr)nativeInterface == IntPtr.Zero;
            this._disposed = _disposed;
        }
        public unsafe sops.IFingerPrint* _nativeInterface;
        public bool _disposed;
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Dispose5();
            }
            else
            {
                this.TraceFinalize();
            }
        }
        ~NativeFingerPrintHandle()
        {
            this.Dispose(false);
        }
        public void Dispose()
        {
            this.Dispose(true);
            // After an explicit dispose the finalizer is taken off the queue, so Dispose(false)
            // and TraceFinalize do not run later for this object.
            GC.SuppressFinalize(this);
        }
    }
}
namespace Smapi.Sops
{
    internal partial class CFingerPrint : NativeFingerPrintHandle, ICFingerPrint
    {
        public unsafe CFingerPrint(sops.IFingerPrint* fingerPrint) : base(fingerPrint)
        {
        }
        public override string ToString()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append("Fingerprint:\r\n");
            stringBuilder.AppendFormat("   USB key: {0:D}\r\n", this.UsbKey);
            // X2 pads to at least two hex digits, so an ID of 10 prints as 0x0A while 300 prints
            // as 0x12C.
            stringBuilder.AppendFormat("   App ID: 0x{0:X2}\r\n", this.ApplicationId);
            stringBuilder.AppendFormat("   App Version: {0:D}\r\n", this.ApplicationVersion);
            stringBuilder.AppendFormat("   OperId: {0}\r\n", this.OperId);
            stringBuilder.AppendFormat("   Date: {0}\r\n", this.Date);
            stringBuilder.AppendFormat("   RunningNo: {0:D}", this.RunningNo);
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
