/*
 * Access to a server's operational data: its variables and groups, lookup of one variable or its
 * scalar value by name, duty cycle variables keyed by string, and creation of the variables.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface IOperationalDataHandling
    {
        ICollection<IOperationalDataVariable> OperationalDataVariables { get; }

        ObservableCollection<IOperationalDataGroup> OperationalDataGroups { get; }

        Dictionary<string, IcsDutyCycleVariable> GetDutyCycleVariables();

        IOperationalDataVariable GetOperationalDataVariable( string variableName);

        double GetScalarValue(string variableName);

        void CreateOperationalDataVariables();
    }
}
