// Stands for the native std:: string helpers of the LogHandler C++ half (not in the commit):
// declarations only, used by the msclr/std helper types, which nothing in the program calls.
using System.Runtime.InteropServices;
using std;

internal static unsafe class Module1
{
    [DllImport("LogHandler.Native", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void pk(void* ptr);

    [DllImport("LogHandler.Native", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ox(NativeValueWithDestructor* left, NativeValueWithDestructor* right);

    [DllImport("LogHandler.Native", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void oy(NativeValueWithDestructor* left);

    [DllImport("LogHandler.Native", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void oe(NativeCopyValue* left, NativeCopyValue* right);

    [DllImport("LogHandler.Native", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void pg(NativeCopyState* left, NativeCopyState* right);
}
