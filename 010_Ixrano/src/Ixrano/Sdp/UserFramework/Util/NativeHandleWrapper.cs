/*
 * Holds one native step request handler pointer, which is null from construction. Get and
 * MemberSelection both return that same pointer, and Dispose runs Dispose(true) and then
 * suppresses finalization.
 */
using System;

namespace Ixrano.Sdp.UserFramework.Util
{
    /// <summary>
    /// Holds the pointer to a native request handler.
    /// </summary>
    internal partial class NativeHandleWrapper : IDisposable
    {
        private unsafe ecu.ent.StepRequestHandler* m_ptr;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public unsafe NativeHandleWrapper()
        {
            m_ptr = null;
        }

        public unsafe ecu.ent.StepRequestHandler* MemberSelection()
        {
            return m_ptr;
        }

        public unsafe ecu.ent.StepRequestHandler* Get()
        {
            return m_ptr;
        }
    }
}
