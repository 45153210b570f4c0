/*
 * Declares a fixed four-byte sequential struct holding only an int-backed enumeration of value
 * kinds.
 */
using System.Runtime.InteropServices;
namespace Ecu2 {

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct IIOService {
        public enum VALUETYPE : int {
            TEXTVALUE = 3,
            CONTINUOUS = 2,
            DISCRETE = 1,
            /// <summary>
            /// Zero, so an uninitialized VALUETYPE defaults to IXRANO_STATE.
            /// </summary>
            IXRANO_STATE = 0,
        }
    }
}
