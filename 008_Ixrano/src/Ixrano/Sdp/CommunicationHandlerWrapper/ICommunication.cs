/*
 * Declares stopping and restarting communication; every boolean, argument or result, is marshalled
 * as a one-byte value.
 */
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.CommunicationHandlerWrapper
{
    public interface ICommunication
    {
        [return: MarshalAs(UnmanagedType.U1)]
        bool StopCommunication([MarshalAs(UnmanagedType.U1)] bool isPending);

        [return: MarshalAs(UnmanagedType.U1)]
        bool RestartCommunication();
    }
}
