/*
 * Wraps a native ECU interface as a common ECU. The constructor reinterprets the pointer as the
 * common ECU interface and hands it to the base class, and disposal is left to the base class.
 */
using System.Runtime.InteropServices;

using Smapi.Errors;
using Smapi.Ecus;
using Smapi.Collections;
using Smapi.Utils;


namespace Smapi.Ecus
{
    internal class CECU 
        : CCommonEcu, ICECU
    {    
        
        public unsafe CECU( ICS_ECU* pEcu)
            :base((ICS_CommonECU*)pEcu)
        {
        }

        private void SetReleasedECUHandler()
        {
        }
        
    
        /// <summary>
        /// The explicit path calls the base inside a finally block, while the finalizer path calls
        /// it directly; in both cases the base does all the releasing.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool explicitDisposing)
        {    
            if(explicitDisposing)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {                

                base.Dispose(false);
            }
        }
    }
}
