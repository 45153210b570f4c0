/*
 * Declares a server reached through a native pointer, with a CAN address, a presentation name, and
 * flags for freeze frames and whether it has answered.
 */
using System;
using System.Runtime.InteropServices;


namespace Ixrano.Sdp.ECU
{
    public interface IServer
    {
        bool HasFreezeFrames { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        
        IntPtr NativePtr { get; }
        string NamePresentation { get; }
        
        bool HasAnswered { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        [return: MarshalAs(UnmanagedType.U1)]
        bool IsSpaAllowed();
        
        int CanAddress { get; set; }
    }
}
