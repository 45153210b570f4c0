using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.VisualC;

namespace ss
{
	/// <summary>
	/// Represents the native type 'ICampaign'
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size=4)]
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	public unsafe struct ICampaign
	{
		/// <summary>
		/// Represents the native type 'ICampaign::EcuInfo'
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size=200)]
		[DebugInfoInPDB]
		[UnsafeValueType]
		[NativeCppClass]
		[CLSCompliant(false)]
		[MiscellaneousBits(64)]
		public unsafe struct EcuInfo
		{
			/// <summary>
			/// Marshaller for the copy constructor for type 'ICampaign::EcuInfo'
			/// </summary>
			/// <param name="this">The 'this' value to wrap - this' is a pointer to a 'ICampaign::EcuInfo'</param>
			/// <param name="other">The 'other' value to wrap - this' is a pointer to a 'const ICampaign::EcuInfo&amp;'</param>
			[SpecialName]
			public static void CopyTo(EcuInfo* @this, EcuInfo* other)
			{
				// Copies through native code rather than a byte copy, since the native type has
				// its own copy constructor.
				Module1.ku(@this, other);
			}
			
			/// <summary>
			/// Marshaller for the destructor for type 'ICampaign::EcuInfo'
			/// </summary>
			/// <param name="this">The 'this' value to wrap - this' is a pointer to a 'ICampaign::EcuInfo'</param>
			[SpecialName]
			public static void Destroy(EcuInfo* @this)
			{
				// Runs the native destructor in place; it does not free the 200 byte block, and
				// must run once per constructed value.
				Module1.kv(@this);
			}
		}
	}
	
}
