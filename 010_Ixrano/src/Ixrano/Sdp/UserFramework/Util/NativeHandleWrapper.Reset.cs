namespace Ixrano.Sdp.UserFramework.Util
{
    internal partial class NativeHandleWrapper
    {
        /// <summary>
        /// Drops the pointer; the handler itself is destroyed by its owner.
        /// </summary>
        public unsafe void Reset()
        {
            m_ptr = null;
        }

        public unsafe void Reset(ecu.ent.StepRequestHandler* ptr)
        {
            m_ptr = ptr;
        }

        protected virtual void Dispose(bool disposing)
        {
            Reset();
        }
    }
}
