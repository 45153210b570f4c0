/*
 * Keeps a process-wide cache of physical quantities keyed by name and converts values between
 * their units. Instance creates the single Manager lazily under _lockObject.
 * CreatePhysicalQuantity fills the cache in bulk from the resource layer's Manager, and
 * GetPhysicalQuantity fills it one name at a time; both hold the dictionary's lock. The static
 * Convert overloads read Factor and Offset from the Unit implementation and apply a linear
 * offset-and-scale formula, serialized on the same _lockObject that Instance uses.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.Measurement.Facade;
using Ixrano.Sdp.Measurement.Resource;
using Ixrano.Sdp.Measurement.Facade.Resource;

namespace Ixrano.Sdp.Measurement.Enterprise
{
    /// <summary>
    /// Process-wide cache of physical quantities keyed by name; loads and lookups lock the
    /// dictionary.
    /// </summary>
    public sealed class Manager : IBSMeasurement, IDisposable
    {
        #region Singleton part

        private static Manager _instance = null;
        private static readonly object _lockObject = new Object();

        public static IBSMeasurement Instance
        {
            get
            {
                lock (_lockObject)
                {
                    // Creation happens inside the lock, so concurrent first calls still produce
                    // one Manager.
                    if (_instance == null)
                    {
                        _instance = new Manager();
                    }
                    return _instance; 
                }
            }
        }

        private readonly Dictionary<string, IPhysicalQuantity> _physicalQuantity = new Dictionary<string, IPhysicalQuantity>();

        private Manager()
        {
        }

        #endregion

        #region IBSMeasurement implementation

        public void CreatePhysicalQuantity()
        {
            lock (_physicalQuantity)
            {
                // Any existing entry, including one added earlier by GetPhysicalQuantity, makes
                // the bulk load a no-op, so it only fills an empty cache.
                if (_physicalQuantity.Count != 0)
                {
                    return;
                }
                var physicalQuantities = Resource.Manager.Instance.GetAllPhysicalQuantity();
                PhysicalQuantity physicalQuantity;
                foreach (var plc in physicalQuantities)
                {
                    physicalQuantity = new PhysicalQuantity(plc);
                    // Entries are keyed by each quantity's Name attribute, and two records with
                    // the same name make Add throw.
                    _physicalQuantity.Add(physicalQuantity.Name, physicalQuantity);
                }
            }
        }

        public IPhysicalQuantity GetPhysicalQuantity(string name)
        {
            IPhysicalQuantity physicalQuantity;
            lock (_physicalQuantity)
            {
                if (!_physicalQuantity.TryGetValue(name, out physicalQuantity))
                {
                    // On a miss the record is fetched and cached under the requested name, so
                    // later calls for that name skip the resource layer.
                    var plc = Resource.Manager.Instance.GetPhysicalQuantity(name);
                    physicalQuantity = new PhysicalQuantity(plc);
                    _physicalQuantity.Add(name, physicalQuantity);
                }
            }
            return physicalQuantity;
        }
        #endregion

        #region IDisposable implementation

        private bool _disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only logs and sets the flag; the cached quantities and the singleton itself stay in
        /// place.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    Log.WriteDeveloperLogEvent("Disposed called on Manager");
                }
                _disposed = true;
            }
        }

        #endregion

        #region private methods

        internal static long Convert(long value, IUnit to, IUnit from)
        {
            long returnValue;
            lock (_lockObject)
            {
                // Math.Round on a decimal rounds half to even by default, so a converted 2.5
                // becomes 2 and 3.5 becomes 4.
                returnValue = System.Convert.ToInt64(Math.Round(Converter(value, to, from))); 
            }
            return returnValue;
        }

        internal static decimal Convert(decimal value, IUnit to, IUnit from)
        {
            decimal returnValue;
            lock (_lockObject)
            {
                returnValue = Converter(value, to, from); 
            }
            return returnValue;
        }

        private static decimal Converter(decimal value, IUnit to, IUnit from)
        {
            // Example: 100 Celsius (factor 1, offset 0) to Fahrenheit (factor 1.8, offset 32)
            // gives ((100 - 0) / 1) * 1.8 + 32 = 212; a unit without a Factor or Offset in the
            // database counts as factor 1 and offset 0.
            decimal toFactor = (to as Unit).Factor;
            decimal toOffset = (to as Unit).Offset;

            decimal fromFactor = (from as Unit).Factor;
            decimal fromOffset = (from as Unit).Offset; 
            
            /* The formula for conversion is the following (Assuming value 1 to value 2. Conversion between Celcius and Fahrenheit)
               value 2 = (((value 1 - offset 1) / factor 1)* factor 2) + offset 2
               if the conversion from Celcius to Fahrenheit is:
                             F = 1.8 * C + 32 
               then the formula would be:
               to = (((from - 0) / 1) * (9/5)) + 32;
               (Since the offset 1 = 0 and the factor 1 = 1 in this specific case)
            */
            return (((value - fromOffset) / fromFactor) * toFactor) + toOffset;
        }

        #endregion


    }
}
