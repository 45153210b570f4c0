/*
 * Wraps a PLC node that describes the allowed range of a property. The constructor reads
 * resolution and bounds, and discrete values are built only on first access and then cached. For
 * each of Resolution, MinValue and MaxValue, a child of that type causes the attribute of the same
 * name to be read through GetAttributeAsDouble.
 */
using System.Collections.Generic;
using System.Linq;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Product.Resource
{
    public class SpecifiedPropertyRange : ResourceObjectBase
    {
        private List<SpecifiedDiscreteValue> _discreteValues;

        public SpecifiedPropertyRange(IPLC plc) : base(plc)
        {
            // Without MinValue or MaxValue children the range stays unbounded, from
            // double.MinValue to double.MaxValue, and Resolution stays 0.0.
            MinValue = double.MinValue;
            MaxValue = double.MaxValue;
            Resolution = 0.0;

            if (plc.Children != null)
            {
                foreach (var child in plc.Children)
                {
                    if (child.Type == "Resolution")
                    {
                        Resolution = GetAttributeAsDouble("Resolution");
                    }
                    if (child.Type == "MinValue")
                    {
                        MinValue = GetAttributeAsDouble("MinValue");
                    }
                    if (child.Type == "MaxValue")
                    {
                        MaxValue = GetAttributeAsDouble("MaxValue");
                    }
                }
            }

            // Lazy load!
            _discreteValues = null;
        }

        public ICollection<SpecifiedDiscreteValue> SpecifiedDiscreteValues
        {
            get
            {
                if (_discreteValues == null)
                {
                    // The list is assigned before the loop, so the getter call below gets this
                    // same list back instead of starting another load.
                    _discreteValues = new List<SpecifiedDiscreteValue>();
                    if (Plc.Children != null)
                    {
                        foreach (var child in Plc.Children)
                        {
                            if (child.Type == "DiscreteValue")
                            {
                                SpecifiedDiscreteValues.Add(new SpecifiedDiscreteValue(child));
                            }
                        }
                    }
                }

                return _discreteValues;
            }
        }

        public IDictionary<string, SpecifiedDiscreteValue> SortedDiscreteValues
        {
            get
            {
                // Builds a new dictionary keyed by Name on every access; two values with the same
                // Name make ToDictionary throw ArgumentException.
                return SpecifiedDiscreteValues.ToDictionary(val => val.Name);
            }
        }

        public double Resolution { get; private set; }
        public double MinValue { get; private set; }
        public double MaxValue { get; private set; }
    }
}
