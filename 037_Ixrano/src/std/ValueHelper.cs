using System.Runtime.CompilerServices;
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
	internal unsafe struct ValueHelper
	{
		/// <summary>
		/// Marshaller for the copy of the native type
		/// </summary>
		/// <param name="this">The 'this' value to wrap</param>
		/// <param name="r">The 'r' value to wrap</param>
		[SpecialName]
		public static void Transfer(ValueHelper* @this, ValueHelper* r)
		{
		}
	}
	
}
