using System;
using System.Collections.Generic;

namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    /// <summary>
    /// The type of a operational data variable
    /// </summary>
    public enum OperationalDataVariableType
    {
        /// <summary>
        /// Logical name and presentation data of an operational data variable.
        /// </summary>
        Basic,
        /// <summary>
        /// Read Type before using the vector and breakpoint data, because the two kinds fill them
        /// differently.
        /// </summary>
        Composite
    }

    /// <summary>
    /// Defines an operational data variable.
    /// </summary>
    public interface IOperationalDataVariable
    {
        /// <summary>
        /// The type of the operational data variaable (Basic or Composite)
        /// </summary>
        OperationalDataVariableType Type { get; }

        /// <summary>
        /// The logical name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The scomm id of the variable.
        /// </summary>
        string ScommId { get; }

        /// <summary>
        /// The name presentation of the variable.
        /// </summary>
        string NamePresentation { get; }

        /// <summary>
        /// The description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// The physical quantity.
        /// </summary>
        string PhysicalQuantity { get; }

        /// <summary>
        /// If the variable is a vector, this will be the size of the vector. 
        /// If the variable is not a vector, this will be 1
        /// </summary>
        int VectorSize { get; }

        /// <summary>
        /// A collection of operational data elements, present if this is a vector.
        /// </summary>
        ICollection<IOperationalDataElement> VectorElements { get; }

        /// <summary>
        /// Breakpoints that are defined on the variable
        /// </summary>
        List<IBreakpoint> Breakpoints { get; }
    }
}
