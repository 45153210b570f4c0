using System.Collections.Generic;

namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    /// <summary>
    /// Defines a group of properties belonging to the parent Property.
    /// </summary>
    public interface IPropertyGroup
    {
        /// <summary>
        /// Returns the logical name of the Group of Properties.
        /// </summary>
        string Name {get;}

        /// <summary>
        /// The display name presented to the user.
        /// </summary>
        string NamePresentation { get; }

        /// <summary>
        /// The description of this collection of properties.
        /// </summary>
        string Description {get;}
        
        /// <summary>
        /// The list of logical names of the properties.
        /// </summary>
        ICollection<string> Properties {get;}
    }
}
