/*
 * Wraps a native sops.IReconfig pointer in a bindable object and gives it to internal callers
 * through NativeReconfig. Dispose runs Dispose(true), which disposes the BindableObjectBase part
 * and clears the pointer, then suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;
using Ixrano.Sdp.MVVMFramework;

namespace Ixrano.Sdp.ScommWrapper
{
    /// <summary>
    /// Bindable base of a SOPS reconfiguration; holds the native reconfiguration.
    /// </summary>
    public abstract class ReconfigBase : BindableObjectBase
    {
        private unsafe sops.IReconfig* _reconfig;

        protected unsafe ReconfigBase(sops.IReconfig* reconfig)
        {
            _reconfig = reconfig;
        }

        internal unsafe sops.IReconfig* NativeReconfig
        {
            get { return _reconfig; }
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // base.Dispose() is a non-virtual call, so it reaches BindableObjectBase's Dispose and
            // not the override below.
            if (disposing)
                base.Dispose();
            _reconfig = null;
        }

        public override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
