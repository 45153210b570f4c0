/*
 * Wraps a native sops.ISops pointer and keeps seven keyed tables and two single slots of
 * parameterless callbacks, which DisposeAllFloaterObjects runs in one sweep. NativeSopsHandle
 * stores the pointer and a disposed flag and follows the dispose pattern. It calls
 * DisposeResources on explicit disposal and FinalizeResources from the finalizer. It also offers
 * ResetSourceMethod, which stamps an HResultException with its caller's method name. CSops builds
 * empty tables in its constructor and exposes the pointer through NativeSopsPointer. It also adds
 * a GetReconfigurations overload that forwards with an empty string.
 */
using Smapi.Errors;
using Smapi.Sops;
using System;
using System.Collections.Generic;
using System.Diagnostics;
namespace Smapi
{
    internal partial class NativeSopsHandle : IDisposable
    {
        public unsafe NativeSopsHandle(sops.ISops* nativeInterface)
        {
            this._nativeInterface = nativeInterface;
            bool _disposed = (IntPtr)nativeInterface == IntPtr.Zero;
            this._disposed = _disposed;
        }
        /// <summary>
        /// This is virtual, so a subclass can return a different pointer. NativeSopsPointer reads
        /// the field directly, so such an override does not change it.
        /// </summary>
        public virtual unsafe sops.ISops* GetPointer()
        {
            return this._nativeInterface;
        }
        protected unsafe sops.ISops* _nativeInterface;
        protected bool _disposed;
        protected virtual void ResetSourceMethod(HResultException hresException)
        {
            // Frame 1 is the method that called ResetSourceMethod, so the exception is tagged with
            // that caller's name and not with ResetSourceMethod itself.
            StackFrame stackFrame = new StackFrame(1);
            hresException.SourceMethod = stackFrame.GetMethod().Name;
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DisposeResources();
            }
            else
            {
                this.FinalizeResources();
            }
        }
        ~NativeSopsHandle()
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
    internal partial class CSops : NativeSopsHandle, ICSops
    {
        /// <summary>
        /// Each key maps to at most one callback, because Dictionary keys are unique. The key type
        /// differs by table: ushort, byte or string.
        /// </summary>
        private Dictionary<ushort, CSops.DisposedObjectDelegate> _ufcDelegates;
        private Dictionary<byte, CSops.DisposedObjectDelegate> _ecuDelegates;
        private Dictionary<ushort, CSops.DisposedObjectDelegate> _fpcDelegates;
        private Dictionary<ushort, CSops.DisposedObjectDelegate> _fpcExDelegates;
        private Dictionary<string, CSops.DisposedObjectDelegate> _xpcDelegates;
        private Dictionary<string, CSops.DisposedObjectDelegate> _rtdDelegates;
        private Dictionary<ushort, CSops.DisposedObjectDelegate> _versionDelegates;
        private CSops.DisposedObjectDelegate _deletedReconfigurationDelegate;
        private CSops.DisposedObjectDelegate _deletedDiagnoseNodeDelegate;
        /// <summary>
        /// Runs every registered non-null callback and then empties the tables, in a fixed order:
        /// ufc, ecu, fpc, fpcEx, xpc, rtd, version, then the reconfiguration and diagnose node
        /// slots. A callback must not add to or remove from the table being walked, because
        /// changing a Dictionary during foreach throws InvalidOperationException.
        /// </summary>
        private void DisposeAllFloaterObjects()
        {
            foreach (KeyValuePair<ushort, CSops.DisposedObjectDelegate> entry in this._ufcDelegates)
            {
                if (entry.Value != null)
                {
                    entry.Value();
                }
            }
            // Clearing after the loop, not inside it, keeps the enumeration valid. A second call
            // afterwards finds nothing to run.
            this._ufcDelegates.Clear();
            foreach (KeyValuePair<byte, CSops.DisposedObjectDelegate> entry in this._ecuDelegates)
            {
                if (entry.Value != null)
                {
                    entry.Value();
                }
            }
            this._ecuDelegates.Clear();
            foreach (KeyValuePair<ushort, CSops.DisposedObjectDelegate> entry in this._fpcDelegates)
            {
                if (entry.Value != null)
                {
                    entry.Value();
                }
            }
            this._fpcDelegates.Clear();
            foreach (KeyValuePair<ushort, CSops.DisposedObjectDelegate> entry in this._fpcExDelegates)
            {
                if (entry.Value != null)
                {
                    entry.Value();
                }
            }
            this._fpcExDelegates.Clear();
            foreach (KeyValuePair<string, CSops.DisposedObjectDelegate> entry in this._xpcDelegates)
            {
                if (entry.Value != null)
                {
                    entry.Value();
                }
            }
            this._xpcDelegates.Clear();
            foreach (KeyValuePair<string, CSops.DisposedObjectDelegate> entry in this._rtdDelegates)
            {
                if (entry.Value != null)
                {
                    entry.Value();
                }
            }
            this._rtdDelegates.Clear();
            foreach (KeyValuePair<ushort, CSops.DisposedObjectDelegate> entry in this._versionDelegates)
            {
                if (entry.Value != null)
                {
                    entry.Value();
                }
            }
            this._versionDelegates.Clear();
            if (this._deletedReconfigurationDelegate != null)
            {
                this._deletedReconfigurationDelegate();
                // Nulling the slot after the call means a repeated sweep does not invoke it twice.
                this._deletedReconfigurationDelegate = null;
            }
            if (this._deletedDiagnoseNodeDelegate != null)
            {
                this._deletedDiagnoseNodeDelegate();
                this._deletedDiagnoseNodeDelegate = null;
            }
        }
        public unsafe CSops(sops.ISops* nativeSops) : base(nativeSops)
        {
            // If any allocation throws, constructed stays false and the finally block disposes the
            // native pointer, so a partly built object does not leak it.
            bool constructed = false;
            try
            {
                this._ufcDelegates = new Dictionary<ushort, CSops.DisposedObjectDelegate>();
                this._ecuDelegates = new Dictionary<byte, CSops.DisposedObjectDelegate>();
                this._fpcDelegates = new Dictionary<ushort, CSops.DisposedObjectDelegate>();
                this._fpcExDelegates = new Dictionary<ushort, CSops.DisposedObjectDelegate>();
                this._xpcDelegates = new Dictionary<string, CSops.DisposedObjectDelegate>();
                this._rtdDelegates = new Dictionary<string, CSops.DisposedObjectDelegate>();
                this._versionDelegates = new Dictionary<ushort, CSops.DisposedObjectDelegate>();
                // A null slot means no callback is registered, and DisposeAllFloaterObjects skips
                // it.
                this._deletedReconfigurationDelegate = null;
                this._deletedDiagnoseNodeDelegate = null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }
        /// <summary>
        /// This convenience overload passes string.Empty as the third argument of the
        /// three-argument GetReconfigurations and returns that call's result unchanged.
        /// </summary>
        public virtual ScommHResult GetReconfigurations(out Dictionary<string, ICReconfig> reconfigs, out Dictionary<string, string> info)
        {
            return this.GetReconfigurations(out reconfigs, out info, string.Empty);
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
                    // The try block is empty, so nothing can skip the finally, and base.Dispose
                    // runs on both paths.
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
        public virtual unsafe sops.ISops* NativeSopsPointer
        {
            get
            {
                return this._nativeInterface;
            }
        }
        /// <summary>
        /// The signature of every stored callback takes no arguments and returns nothing, so the
        /// sweep can only invoke it.
        /// </summary>
        private delegate void DisposedObjectDelegate();
    }
}
