namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    /// <summary>
    /// Defines an axis. Used by elements placed on an axis, such as elements in breakpoints and recommended intervals.
    /// </summary>
    public interface IAxis
    {
        /// <summary>
        /// Display name and physical quantity for an axis that breakpoints or recommended intervals
        /// lie on.
        /// </summary>
        string NamePresentation { get; }
        string PhysicalQuantity { get; }
    }
}
