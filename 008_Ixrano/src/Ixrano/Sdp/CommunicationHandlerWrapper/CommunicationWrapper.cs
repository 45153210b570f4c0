/*
 * Adapts a native communication pointer to ICommunication by forwarding each call and its result
 * unchanged. Booleans are marshalled as single bytes.
 */
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.CommunicationHandlerWrapper
{
    internal partial class CommunicationWrapper : ICommunication
    {
        private unsafe ch.ICommunication* pCommunication;

        public unsafe CommunicationWrapper(ch.ICommunication* communication)
        {
            // The pointer is stored as given and used by every call.
            pCommunication = communication;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool StopCommunication([MarshalAs(UnmanagedType.U1)] bool isPending)
        {
            return pCommunication->StopCommunication(isPending);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool RestartCommunication()
        {
            return pCommunication->RestartCommunication();
        }
    }
}
