using System;
using Smapi.Errors;

namespace Smapi.Sops
{
	/// <summary>
	/// Interface to a calibration.
	/// </summary>
	public interface IFixedParameter
		: ICBase
	{
		/// <summary>
		/// The calibration the name (ID).
		/// </summary>
		UInt16 Name { get; }

		/// <summary>
		/// The calibration's value.
		/// </summary>
		String Value { get; }

		/// <summary>
		/// Sets a new value to the calibration.
		/// </summary>
		/// <param name="value">The new value.</param>
		/// <returns>A HRESULT indicating success or failure.</returns>
		ScommHResult SetValue(string value);
	}
}
