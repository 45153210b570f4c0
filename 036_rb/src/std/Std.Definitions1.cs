/*
 * Declares a native layout struct whose Initialize helper takes two pointers and does nothing with
 * them.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace std;

[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
internal struct NativeLayout
{
	[SpecialName]
	public unsafe static void Initialize(NativeLayout* t, NativeLayout* @as)
	{
	}
}
