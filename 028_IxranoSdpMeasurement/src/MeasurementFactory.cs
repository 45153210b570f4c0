namespace Ixrano.Sdp.Measurement {
	/// <summary>
	/// The measurement factory that 009 FactoryManager finds by interface. The native measurement
	/// manager is not present, so each native measurement pointer is given one managed measurement,
	/// and default units come from the physical quantities of Ixrano.Sdp.Measurement (016).
	/// </summary>
	public class MeasurementFactory : Ixrano.Sdp.Measurement.IMeasurementFactory {
		private readonly System.Collections.Generic.Dictionary<System.IntPtr, Ixrano.Sdp.Measurement.IMeasurement> _measurements = new System.Collections.Generic.Dictionary<System.IntPtr, Ixrano.Sdp.Measurement.IMeasurement>();
		public ToType Marshal<ToType>(System.IntPtr from) {
			System.Type type = typeof(ToType);
			lock (_measurements) {
				Ixrano.Sdp.Measurement.IMeasurement measurement;
				if (!_measurements.TryGetValue(from, out measurement)) {
					if (typeof(Ixrano.Sdp.Measurement.IDiscreteMeasurement) == type) {
						measurement = new Ixrano.Sdp.Measurement.DiscreteMeasurement();
					} else if (typeof(Ixrano.Sdp.Measurement.IMeasurement) == type || typeof(Ixrano.Sdp.Measurement.IContinuousMeasurement) == type) {
						measurement = new Ixrano.Sdp.Measurement.ContinuousMeasurement();
					} else {
						throw new System.Exception("MeasurementFactory can't create type: " + type.ToString());
					}
					_measurements[from] = measurement;
				}
				return (ToType) measurement;
			}
		}
		public System.Globalization.NumberFormatInfo MeasurementFormatInfo {
			get { return Ixrano.Sdp.Measurement.MeasurementHelper.NumberFormatInfo; }
		}
		public string GetDefaultUnitNamePresentation(string physicalQuantityId) {
			return StandardUnit(physicalQuantityId).NamePresentation;
		}
		public string GetDefaultUnit(string physicalQuantityId) {
			return StandardUnit(physicalQuantityId).Name;
		}
		private static Ixrano.Sdp.Measurement.Facade.Resource.IUnit StandardUnit(string physicalQuantityId) {
			return Ixrano.Sdp.Measurement.Factory.GetIBSManager().GetPhysicalQuantity(physicalQuantityId).StandardUnit;
		}
	}
}
