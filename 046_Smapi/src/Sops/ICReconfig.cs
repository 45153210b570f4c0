using System;
using Smapi.Errors;

namespace Smapi.Sops
{
	/// <summary>
	/// Reconfigurable part of a Ixrano ECU
	/// </summary>
	public interface ICReconfig
	{
		/// <summary>
		/// Key under which GetReconfigurations returns this entry.
		/// </summary>
		String Id { get; }
		String Description { get; }
		UInt16 Status { get; }
		UInt16 Type { get; }
		/// <summary>
		/// Set Value before passing this to PerformReconfiguration.
		/// </summary>
		String Value { get; set; }
		String[] Range { get; }
		String Resolution { get; }
		String Unit { get; }
	}
}
