namespace Ixrano.Sdp.Measurement {
	/// <summary>
	/// The measurement factory that 009 FactoryManager finds by interface. A native measurement
	/// pointer is the handle of the measurement it stands for, and default units come from the
	/// physical quantities of Ixrano.Sdp.Measurement (016).
	/// </summary>
	public class MeasurementFactory : Ixrano.Sdp.Measurement.IMeasurementFactory {
		public ToType Marshal<ToType>(System.IntPtr from) {
			return (ToType) System.Runtime.InteropServices.GCHandle.FromIntPtr(from).Target;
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
