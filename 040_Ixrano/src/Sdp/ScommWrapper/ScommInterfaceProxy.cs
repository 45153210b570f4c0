using System;
using System.Runtime.InteropServices;
using Ixrano.Sdp.MVVMFramework;
using msclr.interop;

namespace Ixrano.Sdp.ScommWrapper
{
    /// <summary>
    /// Abstract class representing ,an equalent ICS_Base, a c++ wrapping class for SOPS and ECUs
    /// </summary>
    public abstract class ScommInterfaceProxy : BindableObjectBase, IDisposable, IIcsBase {
        private object lockThis;
        private unsafe sops.ISops* m_ptr;

        public abstract ValueType NativeSops { get; }
        protected unsafe ScommInterfaceProxy( sops.ISops* i_ptr )
            : base()
        {
            m_ptr = i_ptr;
            lockThis = new object();
            // m_ptr is assigned before the null check, but the exception aborts construction, so
            // no usable instance ever holds a null pointer.
            if ( i_ptr == null )
                throw new Exception( "Trying to initialize ScommInterfaceProxy with null pointer" );
        }

        /// <summary>
        /// An event that is raised when a .Net binding should be refreshed,or when a change in the structure related to this object is detected
        /// </summary>
        public virtual event EventHandler WasModified;

        protected virtual void raise_WasModified(object value0, global::System.EventArgs value1)
        {
            global::System.EventHandler local0 = this.WasModified;
            if ( local0 != null )
                local0( value0, value1 );
        }

        /// <summary>
        /// Retrieve the native ISops object encapsulated by the ManagedWrapper class
        /// </summary>
        /// <returns> native ISops pointer </returns>
        public unsafe sops.ISops* getNative()
        {
            return m_ptr;
        }

        /// <summary>
        /// Retrieve a mutable native sops pointer for classes with whom this class is a parent
        /// </summary>
        /// <returns> the native Sops object</returns>
        public unsafe sops.ISops* getMutableNative()
        {
            return m_ptr;
        }

        /// <summary>
        /// Calls WasModified in bindings so that the client side can refresh itself
        /// </summary>
        public void Refresh()
        {
            try
            {
                // Refresh calls are serialized so that two InitFromSCOMM runs never overlap.
                // WasModified is raised while the lock is held, so handlers that call Refresh on
                // the same thread simply re-enter.
                System.Threading.Monitor.Enter(lockThis);
                if (InitFromSCOMM())
                    raise_WasModified(this, new EventArgs());
            }
            finally
            {
                // The lock is released in finally, so an exception from InitFromSCOMM or from a
                // WasModified handler does not leave the lock held.
                System.Threading.Monitor.Exit(lockThis);
            }
        }

        /// <summary>
        /// Set a native sops object
        /// </summary>
        /// <param name="i_ptr">The native object to set</param>
        internal virtual unsafe void setNative(sops.ISops* i_ptr)
        {
            m_ptr = i_ptr;
        }

        /// <summary>
        /// Releases all resource
        /// </summary>
        private void cleanup()
        {
            // A plain object never implements IDisposable, so in practice this path only clears
            // the native pointer.
            IDisposable pIdisp = this.lockThis as IDisposable;
            if( pIdisp != null )
                pIdisp.Dispose();
            releaseNative();
        }

        private unsafe void releaseNative()
        {
            // Only the reference is dropped; the native ISops object is not freed here, so its
            // owner remains responsible for it.
            this.m_ptr = null;
        }


        /// <summary>
        /// This method must be implemented to restore and validated the current instance.
        /// </summary>
        /// <returns> true if the instance is restored, false otherwise </returns>
        [return: MarshalAs(UnmanagedType.I1)]
        protected abstract bool InitFromSCOMM();

        /// <summary>
        /// Releases the unmanaged resources used by this class
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if ( disposing )
            {
                cleanup();
            }
            else
            {
                releaseNative();
            }
        }

        ~ScommInterfaceProxy()
        {
            Dispose(false);
        }

        /// <summary>
        /// Sealed, so subclasses must override Dispose(bool) instead; SuppressFinalize stops the
        /// finalizer from repeating releaseNative.
        /// </summary>
        public override sealed void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize( this );
        }
    }
}
