using System.Collections.Generic;

namespace Ixrano.Sdp.Measurement.Facade.Resource
{
    /// <summary>
    /// Used to describe phisical quantities as length, weight, etc.
    /// </summary>
    public interface IPhysicalQuantity
    {
        /// <summary>
        /// Name describing the instance, for example Length
        /// </summary>
        string Name { get;}

        /// <summary>
        /// Name intended for presentation to shop floor worker, for example "Längd"
        /// </summary>
        string NamePresentation { get; }

        /// <summary>
        /// Unit that is last resort if no other suitable unit is available for device
        /// </summary>
        IUnit StandardUnit { get; }

        /// <summary>
        /// The units that the physical quantity includes
        /// </summary>
        IDictionary<string, IUnit> Units { get;}
    }
}
