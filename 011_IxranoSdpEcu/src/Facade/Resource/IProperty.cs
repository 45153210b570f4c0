using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    /// <summary>
    /// Defines the Types of Properties
    /// </summary>
    public enum PropertyType
    {
        /// <summary>
        /// The property is simple
        /// </summary>
        Simple,
        /// <summary>
        /// The property is combined
        /// </summary>
        Combined,
        /// <summary>
        /// The property is composite
        /// </summary>
        Composite
    }

    /// <summary>
    /// Provides the base interface for all the Property items returned by the Sdpserver.
    /// </summary>
    public interface IProperty
    {
        /// <summary>
        /// Returns the logical name of the Property.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Returns the name privented to the user.
        /// </summary>
        string NamePresentation { get; }

        /// <summary>
        /// Returns the description of the property.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Returns the type of the property.
        /// </summary>
        PropertyType PropertyType { get; }

        /// <summary>
        /// Returns the condition of the category to which this property belongs.
        /// </summary>
        string CategoryCondition { get; }

        /// <summary>
        /// Returns the overridden description for the queried condition.
        /// </summary>
        string ConditionalDescription { get; }
    }
}
