/*
 * A named group of operational data variables, with a check for whether it holds any.
 */
using System.Collections.Generic;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface IOperationalDataGroup
    {
        string NamePresentation { get; }
        string Name { get; }
        string Description { get; }

        ICollection<IOperationalDataVariable> OperationalDataVariables { get; }

        bool HasOperationalDataVariables { get; }

        string ToString();
    }
}
