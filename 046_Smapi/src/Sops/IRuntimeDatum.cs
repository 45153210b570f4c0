/*
 * Named runtime value returned by ICSops.GetRtd and changed through SetValue.
 */
using System;
using Smapi.Errors;

namespace Smapi.Sops
{
	public interface IRuntimeDatum
		: ICBase
	{
		String Name { get; }
		String Value { get; }
		ScommHResult SetValue(string value);
	}
}
