/*
 * Describes a 28-byte native value type with sequential layout, whose Assign and Destroy helpers
 * take raw pointers and pass them straight on to Module1 routines.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 28)]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
[UnsafeValueType]
internal struct NativeValue
{
	[SpecialName]
	public unsafe static void Assign(NativeValue* t, NativeValue* @as)
	{
		Module1.qj(t, @as);
	}

	[SpecialName]
	public unsafe static void Destroy(NativeValue* t)
	{
		Module1.qk(t);
	}
}
