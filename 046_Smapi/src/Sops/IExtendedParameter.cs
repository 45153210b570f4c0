/*
 * String-named parameter returned by ICSops.GetXpc; SetValue changes its value and reports a
 * ScommHResult.
 */
using System;
using Smapi.Errors;

namespace Smapi.Sops
{
	/// <summary>
	/// ExtendedParameterCalibration interface
	/// </summary>
	public interface IExtendedParameter
		: ICBase
	{
		String Name { get; }
		String Value { get; }
		ScommHResult SetValue(string value);
	}
}
