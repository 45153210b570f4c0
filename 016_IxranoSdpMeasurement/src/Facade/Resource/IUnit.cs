namespace Ixrano.Sdp.Measurement.Facade.Resource
{
    /// <summary>
    /// Describes a unit, for example Meter
    /// </summary>
    public interface IUnit
    {
        /// <summary>
        /// Name describing the unit
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Name intended for presentation to shop floor worker, for example "Meter"
        /// </summary>
        string NamePresentation { get; }
    }
}
