// Declarations of the native BriraRen business component (ss::, C++ half of part 037, not in the
// commit): the opaque types the managed wrappers hold pointers to, the component's global service
// instance, and the lost copy/destroy helpers of ICampaign::EcuInfo and the 28-byte std block. The
// native library is absent; these compile the part, and a helper call ends in DllNotFoundException.
using System.Runtime.InteropServices;

namespace ss
{
    public unsafe struct IBSBriraRen
    {
        private static IBSBriraRen* _instance;

        /// <summary>The component's one service object, made on the first request.</summary>
        public static IBSBriraRen* GetInstance()
        {
            if (_instance == null)
                _instance = (IBSBriraRen*)Marshal.AllocHGlobal(sizeof(IBSBriraRen));
            return _instance;
        }
    }

    public struct ISpin { }
}

internal static class Module1
{
    [DllImport("BriraRen.Native.dll", EntryPoint = "ss_ICampaign_EcuInfo_Copy")]
    internal static extern unsafe void ku(ss.ICampaign.EcuInfo* @this, ss.ICampaign.EcuInfo* other);

    [DllImport("BriraRen.Native.dll", EntryPoint = "ss_ICampaign_EcuInfo_Destroy")]
    internal static extern unsafe void kv(ss.ICampaign.EcuInfo* @this);

    [DllImport("BriraRen.Native.dll", EntryPoint = "std_NativeBlock_Copy")]
    internal static extern unsafe void ql(std.NativeBlock* @this, std.NativeBlock* other);

    [DllImport("BriraRen.Native.dll", EntryPoint = "std_NativeBlock_Destroy")]
    internal static extern unsafe void qm(std.NativeBlock* @this);
}
