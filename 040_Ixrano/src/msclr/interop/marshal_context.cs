using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    /// <summary>
    /// Base class for marshal_context nodes.
    /// </summary>
    internal class context_node_base
    {
        public context_node_base()
        {
        }

        public static bool _Needs_Context = true;
    }

    /// <summary>
    /// Keeps the nodes created while marshaling so that their clean-up can be deferred.
    /// </summary>
    internal class marshal_context : IDisposable
    {
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        /// Default constructor
        ///
        public marshal_context()
        {
        }

        private void cleanup()
        {
            // Nodes are disposed in the order they were added; entries that do not implement
            // IDisposable are skipped rather than rejected.
            foreach (object node in _clean_up_list)
            {
                IDisposable p = node as IDisposable;
                if (p != null)
                    p.Dispose();
            }
        }

        /// <summary>
        /// Performs cleanup of the nodes held by this context.
        /// </summary>
        /// <param name="disposing"><b>true</b> when called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Cleanup runs only on an explicit Dispose; this class has no finalizer, so a context
            // that is never disposed leaves its nodes to their own finalizers.
            if (disposing)
            {
                cleanup();
            }
        }

        /// <summary>
        /// Invokes the <see cref="Dispose(bool)"/> method.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after the explicit cleanup stops derived types with a
            // finalizer from running Dispose(false) as well.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Holds a native character buffer that is released on dispose.
    /// </summary>
    internal class NativePointerHandle : context_node_base, IDisposable
    {
        private unsafe sbyte* _ptr;

        private unsafe void cleanup()
        {
            if (_ptr != null)
            {
                // The buffer is handed to Module1.alr for release; the pointer is then set to null
                // so that a second call releases nothing.
                Module1.alr((void*)_ptr);
                _ptr = null;
            }
        }

        /// <summary>
        /// Releases the resources used by this <see cref="NativePointerHandle"/> object.
        /// </summary>
        /// <param name="disposing"><b>true</b> when called from <see cref="Dispose()"/>, <b>false</b> when called from the finalizer.</param>
        protected virtual unsafe void Dispose(bool disposing)
        {
            // Both branches release the same buffer, so the result is the same whether Dispose or
            // the finalizer gets there first.
            if (disposing)
            {
                if (_ptr != null)
                {
                    Module1.alr((void*)_ptr);
                    _ptr = null;
                }
            }
            else
            {
                cleanup();
            }
        }

        ~NativePointerHandle()
        {
            // The finalizer passes false so that only this unmanaged buffer is touched, and no
            // other managed objects.
            Dispose(false);
        }

        /// <summary>
        /// Releases the resources used by this <see cref="NativePointerHandle"/> object and suppresses finalization for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Once the buffer is released, skipping the finalizer stops a second release of the
            // same address.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Holds an unmanaged copy of a managed string as a wide character buffer.
    /// </summary>
    internal class UnicodeStringHolder : context_node_base, IDisposable
    {
        private IntPtr _ip;

        /// <param name="_to_object">
        /// The variable used as destination.
        /// </param>
        /// <param name="_from_object">
        /// The variable used as source.
        /// </param>
        public unsafe UnicodeStringHolder(char** _to_object, string _from_object)
        {
            // StringToHGlobalUni copies the string into native memory that stays allocated until
            // this holder frees it; the destination pointer is only valid while the holder lives.
            // A null source string gives a zero pointer, which cleanup skips.
            IntPtr p = Marshal.StringToHGlobalUni(_from_object);
            _ip = p;
            *_to_object = (char*)_ip.ToPointer();
        }

        private void cleanup()
        {
            // The pointer is reset after freeing, so a later call does not free the same
            // address again.
            if (_ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ip);
                _ip = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Releases the resources used by this <see cref="UnicodeStringHolder"/> object.
        /// </summary>
        /// <param name="disposing"><b>true</b> when called from <see cref="Dispose()"/>, <b>false</b> when called from the finalizer.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_ip != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(_ip);
                    _ip = IntPtr.Zero;
                }
            }
            else
            {
                // The finalizer path frees the same global buffer as the explicit path, because
                // native memory is never reclaimed by the garbage collector.
                cleanup();
            }
        }

        ~UnicodeStringHolder()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases the resources used by this <see cref="UnicodeStringHolder"/> object and suppresses finalization for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
