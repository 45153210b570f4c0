// Declarations of the native RequestBroker (rb::, C++ half of part 036, not in the commit): the
// request the worker runs and its configuration, and the lost copy/destroy helpers of the 28-byte
// std value. The native library is absent; these compile the part, and a call ends in
// DllNotFoundException.
using System.Runtime.InteropServices;

namespace rb
{
    public struct RequestConfiguration { }

    public struct IRequest
    {
        [DllImport("RequestBroker.Native.dll", EntryPoint = "rb_IRequest_Execute")]
        internal static extern unsafe void Execute(IRequest* request, RequestConfiguration* configuration);

        [DllImport("RequestBroker.Native.dll", EntryPoint = "rb_IRequest_Abort")]
        internal static extern unsafe void Abort(IRequest* request);
    }
}

internal static class Module1
{
    [DllImport("RequestBroker.Native.dll", EntryPoint = "std_NativeValue_Assign")]
    internal static extern unsafe void qj(std.NativeValue* t, std.NativeValue* @as);

    [DllImport("RequestBroker.Native.dll", EntryPoint = "std_NativeValue_Destroy")]
    internal static extern unsafe void qk(std.NativeValue* t);
}
