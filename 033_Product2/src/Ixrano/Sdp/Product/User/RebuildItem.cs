/*
 * Models the rows of a rebuild dialog. RebuildItem groups rebuild properties under a name and an
 * info text, and RebuildProperty, itself a RebuildItem, wraps one ILocalRebuildProperty and
 * mirrors it into a DiscreteMeasurement. The constructor fills the measurement from the property.
 * updateDiscreteValue and updateContinuousValue write the user's choice both to the wrapped
 * property and to the measurement. A discrete property lists its supported values, while a
 * long-valued property gets an extra "other" entry that is selected and carries a
 * ContinuousMeasurement in the measurement's Tag.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ixrano.Sdp.Measurement;
using Ixrano.Sdp.Product.Facade;

namespace Ixrano.Sdp.Product.User
{
    ///<summary>
    /// A row of the local rebuild list: a group of rebuild properties with its texts.
    ///</summary>
    public class RebuildItem
    {
        private readonly ObservableCollection<RebuildProperty> _propertyList = new ObservableCollection<RebuildProperty>();

        public string NamePresentation { get; set; }

        public string Info { get; set; }

        public ObservableCollection<RebuildProperty> PropertyList
        {
            get { return _propertyList; }
        }
    }

    ///<summary>
    /// A local rebuild property of the product (017) as the rebuild dialog shows it: a choice among
    /// its discrete values, or "other" with a free continuous value in the Tag of the measurement.
    ///</summary>
    public class RebuildProperty : RebuildItem
    {
        private const string Other = "other";

        private readonly ILocalRebuildProperty _property;
        private readonly DiscreteMeasurement _measurement = new DiscreteMeasurement();

        public RebuildProperty(ILocalRebuildProperty property)
        {
            _property = property;
            NamePresentation = property.Id;
            Explanation = property.NativeDescription;
            updateMeasurment();
        }

        public ILocalRebuildProperty Property
        {
            get { return _property; }
        }

        public string Explanation { get; set; }

        public bool IsOther { get; set; }

        public IDiscreteMeasurement Measurement
        {
            get { return _measurement; }
        }

        /// <summary>Reads the property's values and its current value into the measurement.</summary>
        public void updateMeasurment()
        {
            // Clearing first lets a repeated call rebuild the list instead of appending the same
            // values again.
            _measurement.Values.Clear();
            ILocalRebuildPropertyDiscrete discrete = _property as ILocalRebuildPropertyDiscrete;
            if (discrete != null)
            {
                foreach (var value in discrete.SupportedDiscreteValues)
                {
                    _measurement.Values.Add(new Value(value.Name, value.NamePresentation));
                }
                // The current value is matched by Name. The selection is null when the property
                // has no value or none of the listed names matches.
                _measurement.Value = discrete.Value == null ? null : _measurement.Values.FirstOrDefault(v => v.Name == discrete.Value.Name);
            }
            ILocalRebuildPropertyLong continuous = _property as ILocalRebuildPropertyLong;
            if (continuous != null)
            {
                // If the property is both discrete and long, "other" is appended after the
                // discrete values and replaces the selection made above: values A, B with current
                // A become A, B, other with "other" selected.
                _measurement.Values.Add(new Value(Other, Other));
                _measurement.Value = _measurement.Values[_measurement.Values.Count - 1];
                _measurement.Tag = new ContinuousMeasurement
                {
                    Value = continuous.Value,
                    MinValue = continuous.Min,
                    MaxValue = continuous.Max,
                    Resolution = continuous.Resolution,
                };
                IsOther = true;
            }
        }

        /// <summary>Sets the discrete value named value; "other" keeps the continuous value.</summary>
        public void updateDiscreteValue(string value)
        {
            ILocalRebuildPropertyDiscrete discrete = _property as ILocalRebuildPropertyDiscrete;
            // "other" is not among the supported values, so it skips the property write. Any other
            // name missing from SupportedDiscreteValues makes First throw
            // InvalidOperationException.
            if (discrete != null && value != Other)
            {
                discrete.Value = discrete.SupportedDiscreteValues.First(v => v.Name == value);
            }
            // The selection follows the name even for "other", and it is null if no entry has that
            // name.
            _measurement.Value = _measurement.Values.FirstOrDefault(v => v.Name == value);
        }

        public void updateContinuousValue(double value)
        {
            ILocalRebuildPropertyLong continuous = _property as ILocalRebuildPropertyLong;
            if (continuous != null)
            {
                // The cast truncates toward zero: 12.7 is stored as 12 in the property, while the
                // Tag keeps 12.7.
                continuous.Value = (long)value;
            }
            IContinuousMeasurement measurement = _measurement.Tag as IContinuousMeasurement;
            if (measurement != null)
            {
                measurement.Value = value;
            }
        }

        /// <summary>
        /// A minimal IDiscreteValue built from a name and its display text; ImagePath is left null.
        /// </summary>
        private class Value : IDiscreteValue
        {
            public Value(string name, string namePresentation)
            {
                Name = name;
                NamePresentation = namePresentation;
            }

            public string Name { get; set; }

            public string NamePresentation { get; set; }

            public string ImagePath { get; set; }
        }
    }
}
