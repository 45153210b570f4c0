/*
 * Exposes a labelled variable with its samples and breakpoint axes. Samples holds the sampled
 * values, with their unit in SampleUnit. Each axis is chosen by an Int32 index and supplies its
 * type, unit, breakpoints and breakpoint descriptions through the Get methods, each of which
 * reports a ScommHResult.
 */
using Smapi.Errors;

using System;

namespace Smapi.Types
{
	public interface ICDutyCycleVariable
		: ICBaseInterface
	{
		String Label { get; }

		String UniqueId { get; }
		Int32 NumberOfBreakpointAxes { get; }
		Int32 Dimension { get; }

		String SampleUnit { get; }

		Double[] Samples { get; }

		ScommHResult GetAxisType(Int32 axis, out AxisType type);

		ScommHResult GetAxisType(Int32 axis, out Int32 type);

		ScommHResult GetAxisUnit(Int32 axis, out String unit);

		ScommHResult GetAxisBreakpoints(Int32 axis, out Double[] breakpoints);

		ScommHResult GetAxisBreakpointDescriptions(Int32 axis, out String[] breakpointDescriptions);

		#region Axis Type Enumeration
		public enum AxisType
			: Int32
		{
			NoBreakPoints = 0,
			Open = 1,
			Exact = 2,
			Closed = 3,
			UpwardsOpen = 4,
			DownwardsOpen = 5
		}
		#endregion
	}
}
