namespace Ixrano.Sdp.ScommWrapper
{
    /// <summary>
    /// Represents a native ICS_Enum c++ object
    /// </summary>
    public partial class IcsEnum
    {
        /// <summary>
        /// will be used below in each function to pinn the callee and to enable us to work with this as a ICS_Enum anyway..
        /// </summary>
        unsafe ICS_Enum *_icsEnum;

        /// <summary>
        /// Create new IcsEnum from a native ICS_Enum* instance.
        /// </summary>
        /// <param name="value"></param>
        public unsafe IcsEnum(ICS_Enum *value) {
            // Only the native pointer is stored; the ICS_Enum must stay alive for as long as this
            // wrapper is used.
            _icsEnum = value;
        }
    }
}
