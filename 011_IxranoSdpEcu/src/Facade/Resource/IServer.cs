/*
 * Describes one server: its names, CAN address, component reference, purpose and flags for EOL
 * programming, calibration and freeze frames. It also gives access to its properties, property
 * groups, operational data variables and groups, and system error codes.
 */
using System.Collections.Generic;
using Ixrano.Sdp.Scomm.Resource;

namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    public interface IServer
    {
        string Name { get; }
        /// <summary>
        /// Looks up a single property by its name, beside the full Properties collection.
        /// </summary>
        IProperty GetProperty(string propertyName);
        string NamePresentation { get; }
        string IdPresentation { get; }
        long CanAddress { get; }
        string ComponentRef { get; }
        bool IsEolProgrammed { get; }
        string Purpose { get; }
        bool NeedsCalibration { get; }

        bool HasFreezeFrames { get; }
        /// <summary>
        /// System error codes, keyed by an int.
        /// </summary>
        Dictionary<int, ExternalErrorCode> SystemErrorCodes { get; }
        ICollection<IProperty> Properties { get; }
        ICollection<IPropertyGroup> PropertGroups { get; }
        ICollection<IOperationalDataVariable> OperationalDataVariables { get; }
        ICollection<IOperationalDataGroup> OperationalDataGroups { get; }
        /// <summary>
        /// Looks up one operational data variable by its name.
        /// </summary>
        IOperationalDataVariable GetOperationalDataVariable(string variableName);
    }
}
