/*
 * Wraps a native duty cycle variable. The constructor copies its label, id, sample unit and
 * samples, and the axis getters read the managed DutyCycle again on each call once CheckAxis
 * admits the axis index.
 */
using System.Collections.ObjectModel;
using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsDutyCycleVariable
    {
        public unsafe IcsDutyCycleVariable(ICS_DutyCycleVariable* native)
        {
            _native = native;
            DutyCycle variable = Native;
            _label = variable.Label;
            _uniqueId = variable.UniqueId;
            _sampleUnit = variable.SampleUnit;
            // Samples are copied into a new collection, so later changes to it do not reach the
            // native array. _dimension is the sample count.
            _samples = new ObservableCollection<double>(variable.Samples);
            _numberOfBreakPointAxes = 1;
            _dimension = variable.Samples.Length;
        }

        private DutyCycle Native
        {
            get { unsafe { return (DutyCycle)Objects.Get(_native); } }
        }

        private int CheckAxis(int axis)
        {
            // With one axis, only index 0 passes: 0 gives Ok, while 1 or -1 give InvalidArg.
            return axis >= 0 && axis < _numberOfBreakPointAxes ? Result.Ok : Result.InvalidArg;
        }

        public int GetAxisType(int axis, ref AxisType axisType)
        {
            int result = CheckAxis(axis);
            if (result == Result.Ok)
                axisType = (AxisType)Native.AxisType;
            return result;
        }

        public int GetAxisUnit(int axis, ref string axisUnit)
        {
            int result = CheckAxis(axis);
            if (result == Result.Ok)
                axisUnit = Native.AxisUnit;
            return result;
        }

        public int GetAxisBreakpoints(int axis, ref ObservableCollection<double> breakpoints)
        {
            int result = CheckAxis(axis);
            if (result == Result.Ok)
                foreach (double breakpoint in Native.Breakpoints)
                    breakpoints.Add(breakpoint);
            return result;
        }

        public int GetAxisBreakpointDescriptions(int axis, ref ObservableCollection<string> descriptions)
        {
            int result = CheckAxis(axis);
            if (result == Result.Ok)
                foreach (string description in Native.BreakpointDescriptions)
                    descriptions.Add(description);
            return result;
        }
    }
}
