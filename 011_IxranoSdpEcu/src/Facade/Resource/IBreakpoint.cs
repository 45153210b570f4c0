using System;

using Ixrano.Sdp.ScommWrapper;
using System.Collections.ObjectModel;

namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    /// <summary>
    /// Describes the breakpoint axes defined on an operational data variable.
    /// </summary>
    public interface IBreakpoint
    {
        // Property needed by Sciapc to sort out breakpoints
        int VectorSize { get; }

        // Properties needed by Sciapc and Sciane
        string PhysicalQuantity { get; }
        /// <summary>
        /// The axis kind comes from the ScommWrapper type, so this contract depends on that
        /// library.
        /// </summary>
        IcsDutyCycleVariable.AxisType Type { get; }

        // Properties needed by Sciapc
        ObservableCollection<string> BreakpointAxes { get; }
    }
}
