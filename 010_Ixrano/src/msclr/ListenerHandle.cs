using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.EventBroker;

namespace msclr
{
    // Simple handle to be used over a C++ pointer to CLI type.
    // Whenever destructor of the handle is called, it will also call the destructor of the type it points to.
    internal class ListenerHandle : IDisposable
    { // constructor
        /// <summary>
        /// Owns a ConditionListener and disposes it when replaced, reset or disposed.
        /// </summary>
        public ListenerHandle()
        {
            m_handle = null;
        }

        // member access
        [SpecialName]
        public ConditionListener op_MemberSelection()
        {
            return m_handle;
        }

        // management
        public void reset()
        {
            if (null != m_handle)
            {
                m_handle.Dispose();
                m_handle = null;
            }
        }

        /// <summary>
        /// Replacing with the same instance does nothing, so it is not disposed while still held.
        /// </summary>
        public void reset(ConditionListener _new_ptr)
        {
            if (m_handle != _new_ptr)
            {
                if (null != m_handle)
                {
                    m_handle.Dispose();
                }
                m_handle = _new_ptr;
            }
        }

        /// <summary>
        /// Disposes the held listener but keeps the reference.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private ConditionListener m_handle;

        private void Destructor()
        {
            if (null != m_handle)
            {
                m_handle.Dispose();
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private bool valid()
        {
            return null != m_handle;
        }
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                if (null != m_handle)
                {
                    m_handle.Dispose();
                }
            }
        }
    }
}
