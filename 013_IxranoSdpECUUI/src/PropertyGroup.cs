namespace Ixrano.Sdp.ECU.UI
{
    using Ixrano.Sdp.Ecu.Facade;

    /// <summary>
    /// Represents a group of properties. This makes sense for properties that only can have a single value at a time,
    /// for example Frozen Frames or DTC Status indicators.
    /// </summary>
    internal class PropertyGroup
    {
        /// <summary>
        /// Gets the Enterprise Property object
        /// </summary>
        public IPropertyGroup Enterprise { get; internal set; }
    }
}
