using Ixrano.Sdp.Measurement.Facade.Resource;

namespace Ixrano.Sdp.Measurement.Facade
{
    /// <summary>
    /// Measurement definition
    /// </summary>
    public interface IBSMeasurement
    {
        /// <summary>
        /// Refreshes to the latest information about the physical quantities and all their units and stores them in memory.
        /// </summary>
        void CreatePhysicalQuantity();

        /// <summary>
        /// Gets the physical quantity with the specified name. 
        /// </summary>
        /// <returns>The physical quantity with the specified name.</returns>
        /// <param name="name">Name of the physical quantity to return.</param>
        IPhysicalQuantity GetPhysicalQuantity(string name);
    }
}
