/*
 * Declares a listener known only by the native pointer it exposes.
 */
using System;


namespace Ixrano.Sdp.ECU
{
    public interface IServerRequestListener
    {
        IntPtr NativePtr { get; }
    }
}
