/*
 * One operational data variable: names, ScommId, description, samples with their unit, and
 * per-axis data. The methods with an int argument take an axis index, and NumberOfBreakpointAxes
 * gives how many axes exist.
 */
using System.Collections.ObjectModel;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface IOperationalDataVariable
    {
        string ToString();
        string NamePresentation { get; }
        string Name { get; }
        string ScommId { get; }
        string Description { get; }
        int NumberOfBreakpointAxes { get; }
        int Dimension { get; }
        string SampleUnit { get; }
        ObservableCollection<double> Samples { get; }

        IcsDutyCycleVariable.AxisType GetAxisType(int axis);
        string GetAxisUnit(int axis);
        ObservableCollection<string> GetAxisBreakpointDescriptions(int axis);
        ObservableCollection<string> GetAxisBreakpoints(int axis);
    }
}
