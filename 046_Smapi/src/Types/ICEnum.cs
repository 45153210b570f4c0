/*
 * Enumerated value that can be set by number or by name; GetEnumData returns values and names as
 * two arrays.
 */
using Smapi.Errors;

using System;

namespace Smapi.Types
{
	public interface ICEnum
		: ICBaseInterface
	{
		Int32 EnumValue { get; }

		String EnumName { get; }

		ScommHResult SetEnumValue(Int32 value);

		ScommHResult SetEnumName(String name);

		ScommHResult GetEnumData(out Int32[] values, out String[] names);
	}
}
