/*
 * Describes a measurement whose current Value is an IDiscreteValue picked from a list of choices.
 * The unit follows the physical quantity's standard unit, and ToString gives the chosen value's
 * name.
 */
namespace Ixrano.Sdp.Measurement {
	/// <summary>
	/// A measurement whose value is one of its Values.
	/// </summary>
	public class DiscreteMeasurement : Ixrano.Sdp.Measurement.IDiscreteMeasurement {
		/// <summary>
		/// Values hands out this list itself, so callers add or edit the choices through it; the
		/// list reference never changes.
		/// </summary>
		private readonly System.Collections.Generic.List<Ixrano.Sdp.Measurement.IDiscreteValue> _values = new System.Collections.Generic.List<Ixrano.Sdp.Measurement.IDiscreteValue>();
		public Ixrano.Sdp.Measurement.IPhysicalQuantity PhysicalQuantity { get; set; }
		public Ixrano.Sdp.Measurement.IUnit Unit {
			// Null while no physical quantity is set; otherwise read through each time, so
			// changing PhysicalQuantity changes the unit.
			get { return PhysicalQuantity == null ? null : PhysicalQuantity.StandardUnit; }
		}
		public string TypeName {
			get { return Type.ToString(); }
		}
		public Ixrano.Sdp.Measurement.MeasurementType Type {
			get { return Ixrano.Sdp.Measurement.MeasurementType.Discrete; }
		}
		public object Tag { get; set; }
		public Ixrano.Sdp.Measurement.IDiscreteValue Value { get; set; }
		public double ValueInStandardUnit { get; set; }
		public System.Collections.Generic.IList<Ixrano.Sdp.Measurement.IDiscreteValue> Values {
			get { return _values; }
		}
		public string IxranoStateActivationValue { get; set; }
		public bool ValueOutOfRange { get; set; }
		public bool SCOMMValueNotAvailable { get; set; }
		public bool SCOMMValueError { get; set; }
		public bool SCOMMCommunicationError { get; set; }

		/// <summary>The name of the value, as a control unit takes it back.</summary>
		public override string ToString() {
			// Without a chosen value this gives an empty string instead of failing on null.
			return Value == null ? string.Empty : Value.Name;
		}
	}
}
