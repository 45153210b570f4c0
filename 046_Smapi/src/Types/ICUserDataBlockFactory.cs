using System;

namespace Smapi.Types
{
	/// <summary>
	/// Internal factory, disposed through IDisposable.
	/// </summary>
	internal interface ICUserDataBlockFactory
		: IDisposable
	{
		/// <summary>
		/// Creates a new SMAPi "User Data block" class instance.
		/// </summary>
		/// <returns>ICUserDataBlock interface to the new instance</returns>
		ICUserDataBlock CreateInstance();

		/// <summary>
		/// Creates a new SMAPi "User Data block" class instance.
		/// </summary>
		/// <param name="name">The name of the User Data block.</param>
		/// <param name="capacity">Initial data capacity for the User Data block.</param>
		/// <returns>ICUserDataBlock interface to the new instance.</returns>
		ICUserDataBlock CreateInstance(String name, Int32 capacity);
	}
}
