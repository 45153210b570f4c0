/*
 * A group of properties with its resource description and a check for whether it holds any.
 */
using System.Collections.Generic;
using Resource = Ixrano.Sdp.Ecu.Facade.Resource;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface IPropertyGroup
    {
        Resource.IPropertyGroup Resource { get; }
        ICollection<IProperty> Properties { get; }
        bool HasProperties{ get; }

        string ToString();
    }
}
