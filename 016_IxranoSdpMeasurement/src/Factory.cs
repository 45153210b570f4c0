using Ixrano.Sdp.Measurement.Facade;
using Ixrano.Sdp.Measurement.Resource;

namespace Ixrano.Sdp.Measurement
{
    public sealed class Factory
    {
        /// <summary>
        /// Returns the shared Enterprise singleton; every caller gets the same cache.
        /// </summary>
        public static IBSMeasurement GetIBSManager()
        {
            return Enterprise.Manager.Instance;
        }

        /// <summary>
        /// Converts a decimal value from a unit to another unit. 
        /// </summary>
        /// <returns>Converted decimal value</returns>
        /// <param name='value'>The value to convert</param>
        /// <param name='to'>The unit to convert to</param>
        /// <param name='from'>The unit to convert from</param>
        public static decimal Convert(decimal value, Facade.Resource.IUnit to, Facade.Resource.IUnit from)
        {
            // Conversion runs under the Enterprise manager's global lock, so all conversions in
            // the process are serialized.
            return Enterprise.Manager.Convert(value, to, from);
        }

        /// <summary>
        /// Converts a 64 bit value from a unit to another unit.
        /// </summary>
        /// <returns>Converted 64 bit value</returns>
        /// <param name='value'>The value to convert</param>
        /// <param name='to'>The unit to convert to</param>
        /// <param name='from'>The unit to convert from</param>
        public static long Convert(long value, Facade.Resource.IUnit to, Facade.Resource.IUnit from)
        {
            // The result is rounded to the nearest whole number, midpoint to even, and a result
            // outside the long range throws.
            return Enterprise.Manager.Convert(value, to, from);
        }

        /// <summary>
        /// Used for getting an instance of IUnit which are not present in the database
        /// </summary>
        /// <returns>An instance of IUnit</returns>
        /// <param name='identifier'></param>
        public static Facade.Resource.IUnit CreateUnit(string identifier)
        {
            // A placeholder for a unit missing in the database; it converts as factor 1 and offset
            // 0, and its presentation name notes that it is missing.
            return new Unit(identifier);
        }
    }
}
