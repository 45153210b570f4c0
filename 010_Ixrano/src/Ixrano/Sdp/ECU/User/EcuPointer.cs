namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// Wraps a native pointer to an ECU.
    /// </summary>
    public struct EcuPointer
    {
        /// <summary>
        /// Copying the struct copies only the address; all copies point at the same native object.
        /// </summary>
        private unsafe ecu.IECU* _ptr;

        public unsafe EcuPointer(ecu.IECU* ptr)
        {
            _ptr = ptr;
        }

        /// <summary>
        /// Returns the same pointer as GetPointer; the wrapper never owns or frees it, so the
        /// pointee must outlive every copy of this struct.
        /// </summary>
        public unsafe ecu.IECU* op_MemberSelection()
        {
            return _ptr;
        }

        public unsafe ecu.IECU* GetPointer()
        {
            return _ptr;
        }
    }
}
