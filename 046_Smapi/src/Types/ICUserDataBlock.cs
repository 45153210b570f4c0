/*
 * Ordered collection of ICUserData under a Section name: values are added, read or replaced by
 * Int32 position, and Find and FindAt look them up by name.
 */
using Smapi.Errors;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Smapi.Types
{
	public interface ICUserDataBlock
		: ICBaseInterface, System.Collections.IEnumerable
	{
		void AddVal(ICUserData value);

		ICUserData GetVal(Int32 pos);

		ICUserData this[Int32 pos] { get; }

		String Section { get; }

		bool IsEmpty { [return: MarshalAs(UnmanagedType.U1)] get; }

		Int32 Size { get; }

		Int32 FindAt(String name);

		ICUserData Find(String name);

		ICUserDataBlock Clone();

		void Assign(Int32 pos, ICUserData value);
	}
}
