/*
 * Managed view of a 28-byte sequential native C++ struct; Assign writes _that into _this through
 * Module1.AssignNativeBlock.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    [NativeCppClass]
    [MiscellaneousBits(0x40)]
    [DebugInfoInPDB]
    public unsafe partial struct NativeBlock
    {
        [SpecialName]
        public static unsafe void Assign(NativeBlock* _this, NativeBlock* _that)
        {
            Module1.AssignNativeBlock(_this, _that);
        }
    }
}
