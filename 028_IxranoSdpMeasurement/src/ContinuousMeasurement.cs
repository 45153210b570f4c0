namespace Ixrano.Sdp.Measurement {
	/// <summary>
	/// A numeric measurement; its unit is the standard unit of its physical quantity.
	/// </summary>
	public class ContinuousMeasurement : Ixrano.Sdp.Measurement.IContinuousMeasurement {
		public Ixrano.Sdp.Measurement.IPhysicalQuantity PhysicalQuantity { get; set; }
		public Ixrano.Sdp.Measurement.IUnit Unit {
			get { return PhysicalQuantity == null ? null : PhysicalQuantity.StandardUnit; }
		}
		public string TypeName {
			get { return Type.ToString(); }
		}
		public Ixrano.Sdp.Measurement.MeasurementType Type {
			get { return Ixrano.Sdp.Measurement.MeasurementType.Continuous; }
		}
		public object Tag { get; set; }
		public double Value { get; set; }
		public double ValueInStandardUnit { get; set; }
		public double MinValue { get; set; }
		public double MaxValue { get; set; }
		public double MinRecommended { get; set; }
		public double MaxRecommended { get; set; }
		public double Resolution { get; set; }
		public int DecimalPlaces { get; set; }
		public bool IsValueOutOfPrecision { get; set; }
		public bool ValueOutOfRange { get; set; }
		public bool SCOMMValueNotAvailable { get; set; }
		public bool SCOMMValueError { get; set; }
		public bool SCOMMCommunicationError { get; set; }

		/// <summary>The value as a control unit takes it back, for instance when an activation ends.</summary>
		public override string ToString() {
			return Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
