using System;

namespace Ixrano.Sdp.GuidedMethod.User
{
    /// <summary>
    /// Raises Called whenever Call runs, and holds a native functor whose memory and handle are
    /// released only through Dispose.
    /// </summary>
    public class Functor : IDisposable
    {
        #region Events

        /// <summary>
        /// Event that occurs when this functor is called.
        /// </summary>
        public event EventHandler<EventArgs> Called;

        #endregion

        private unsafe Native.Functor* _nativeFunctor;

        /// <summary>
        /// Raises the Called event.
        /// </summary>
        public void Call()
        {
            // The handler is copied first, so an unsubscribe between the null check and the call
            // cannot lead to calling null.
            EventHandler<EventArgs> handler = Called;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Pointer to the native functor.
        /// </summary>
        public unsafe global::Framework.IFunctor* NativePtr
        {
            // Reinterprets the native functor pointer as the framework interface pointer. It is
            // null once disposed.
            get { return (global::Framework.IFunctor*)_nativeFunctor; }
        }

        #region IDisposable Members

        /// <summary>
        /// Cleans up any resources being held.
        /// </summary>
        private unsafe void Cleanup()
        {
            if (_nativeFunctor != null)
            {
                // The native functor keeps the GCHandle of this object as an integer. It is turned
                // back into a handle and freed so this object can be collected. The field is
                // zeroed before the native object is deleted, so no stale handle remains in native
                // memory.
                System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(_nativeFunctor->_ref); // Reinterpretation of int to GCHandle.
                handle.Free();
                _nativeFunctor->_ref = 0;

                Native.Functor.Delete(_nativeFunctor);
            }
            // Clearing the pointer makes a second Cleanup do nothing, so Dispose may run more than
            // once.
            _nativeFunctor = null;
        }

        /// <summary>
        /// Calls the protected Dispose method.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both paths run the same cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Cleanup();
            }
            else
            {
                this.Cleanup();
            }
        }
        #endregion

    }
}
