// Stands for the lost native helper of part 008's C++ half: qa frees a native buffer that
// marshal_context handed out.
using System;
using System.Runtime.InteropServices;

internal static class Module1
{
    internal static unsafe void qa(sbyte* ptr)
    {
        Marshal.FreeHGlobal((IntPtr)ptr);
    }
}
