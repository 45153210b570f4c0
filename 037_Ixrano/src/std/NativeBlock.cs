using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.VisualC;

namespace std
{
	/// <summary>
	/// Represents a native type
	/// </summary>
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size=28)]
	[UnsafeValueType]
	internal unsafe struct NativeBlock
	{
		/// <summary>
		/// Marshaller for the copy constructor of the native type
		/// </summary>
		/// <param name="this">The 'this' value to wrap</param>
		/// <param name="other">The 'other' value to wrap</param>
		[SpecialName]
		public static void CopyTo(NativeBlock* @this, NativeBlock* other)
		{
			// Copies through the native copy constructor because the 28 byte block cannot be
			// duplicated byte by byte.
			Module1.ql(@this, other);
		}
		
		/// <summary>
		/// Marshaller for the destructor of the native type
		/// </summary>
		/// <param name="this">The 'this' value to wrap</param>
		[SpecialName]
		public static void Destroy(NativeBlock* @this)
		{
			// Runs the native destructor on the block in place; calling it twice on the same block
			// would destroy it twice.
			Module1.qm(@this);
		}
	}
	
}
