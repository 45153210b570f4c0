using System;

using Smapi.Errors;

namespace Smapi.Types
{
	/// <summary>
	/// Internal factory whose created instances all share the one ValueType.
	/// </summary>
	internal interface ICUserDataFactory
		: IDisposable
	{
		/// <summary>
		/// Creates a new SMAPi "User Data" class instance.
		/// </summary>
		/// <returns>ICUserData interface to the new instance.</returns>
		ICUserData CreateInstance();

		/// <summary>
		/// Creates a new SMAPi "User Data" class instance.
		/// </summary>
		/// <param name="name">The label for the new instance.</param>
		/// <returns>ICUserData interface to the new instance.</returns>
		ICUserData CreateInstance(String name);

		/// <summary>
		/// The type of data, like "String", "Short" or "ByteVector".
		/// </summary>
		String ValueType { get; }

		/// <summary>
		/// The type of data as a local, custom .NET type enumeration.
		/// </summary>
		ICUserData.UserDataType ValueTypeEnum{ get; }
	}
}
