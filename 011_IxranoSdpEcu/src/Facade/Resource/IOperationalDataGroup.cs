using System.Collections.Generic;

namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    /// <summary>
    /// Defines an operational data group (ODG).
    /// </summary>
    public interface IOperationalDataGroup
    {
        /// <summary>
        /// The logical name of the ODG.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The name presentation of the ODG.
        /// </summary>
        string NamePresentation { get; }

        /// <summary>
        /// The description of the ODG.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// The logical names of variables belonging to the ODG.
        /// </summary>
        IDictionary<int, string> OperationalDataVariables { get; }
    }
}
