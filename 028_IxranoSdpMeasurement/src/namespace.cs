namespace Ixrano.Sdp.Measurement {
	public class MeasurementHelper {
		/// <summary>
		/// Shared number format whose decimal separator is always "." whatever the current culture.
		/// It is a public static field, so a change made through it is seen by every caller.
		/// </summary>
		public static System.Globalization.NumberFormatInfo NumberFormatInfo;
		/// <summary>
		/// Absolute tolerance used only by the two-argument IsEqual. It does not scale with the
		/// size of the values compared.
		/// </summary>
		private static double Epsilon;
		static MeasurementHelper() {
			NumberFormatInfo = new System.Globalization.NumberFormatInfo();
			NumberFormatInfo.NumberDecimalSeparator = ".";
			Epsilon = .00001;
		}
		/// <summary>
		/// Counts the decimal places needed at a resolution. The sign is dropped, and for values
		/// above 1 only the fraction counts. Example: 2.5 becomes 0.5, ceil(log10(2)) is 1 and the
		/// decimal scale is 1, so the result is 1.
		/// </summary>
		public static int ComputeDecimalPlaces(double resolution) {
			int result = 0;
			try {
				resolution = System.Math.Abs(resolution);
				if (resolution > 1.0) {
					resolution = resolution - ((int) resolution);
				}
				// double.Epsilon is the smallest positive double, so this test only catches zero.
				// A whole resolution such as 3.0 reaches zero after the fraction step and yields 0
				// places.
				if ((resolution < double.Epsilon) || double.IsNaN(resolution)) {
					return result;
				}
				double exponent = System.Math.Log10(1.0 / resolution);
				// The decimal scale of the resolution covers values that are not powers of ten. For
				// example, 0.01 gives 2 places, and 0.25 gives 2 places.
				result = System.Math.Max((int) System.Math.Ceiling(exponent), (System.Decimal.GetBits((decimal) resolution)[3] >> 16) & 0xFF);
			}
			catch (System.Exception) {
			}
			// result is assigned only in the last step, so an exception anywhere above returns 0.
			return result;
		}
		/// <summary>
		/// Rounds to the nearest multiple of increment, with midpoints going away from zero.
		/// Example: 37.4 with increment 5 gives quotient 7 and remainder 2, then (35 + 2.4*2) / 5 =
		/// 7.96, which truncates to 7, so the result is 35.
		/// </summary>
		private static double CalculateRounding(double value, int increment) {
			int remainder = 0;
			// The value is truncated to an integer here; its fraction is added back to the
			// remainder below. An increment of 0 throws DivideByZeroException.
			int quotient = System.Math.DivRem((int) value, increment, out remainder);
			// Adding twice the remainder and then truncating yields either quotient or quotient +
			// 1. The extra step is taken when remainder plus fraction is at least half the
			// increment. For -37.5: (-35 + -2.5*2) / 5 = -8, giving -40.
			int steps = (int) (((quotient * increment) + ((remainder + (value - (int) value)) * 2)) / increment);
			value = steps * increment;
			return value;
		}
		/// <summary>
		/// Whole resolutions above 1 are used directly as integer increments. Any other resolution
		/// is scaled by 10^places so that it becomes a whole increment. Example: 3.14159 at 0.25
		/// becomes 314.159 at 25, which rounds to 325, and dividing by 100 gives 3.25.
		/// </summary>
		public static double CalculateRounding(double value, double resolution) {
			// A fractional resolution such as 2.5 takes the scaled path: 1 place, factor 10,
			// increment 25.
			if (resolution > 1.0 && resolution == System.Math.Floor(resolution)) {
				value = CalculateRounding(value, (int) resolution);
			} else {
				double scaledResolution;
				double scaledValue;
				// A resolution of 0 gives 0 places, factor 1 and increment 0, which leads to the
				// division error in the integer helper.
				int decimalPlaces = ComputeDecimalPlaces(resolution);
				double factor = System.Math.Pow(10.0, decimalPlaces);
				scaledValue = value * factor;
				scaledResolution = resolution * factor;
				// The scaled resolution is a whole number; rounding it only drops the error of the
				// floating-point multiplication, so 0.25 gives an increment of 25.
				value = CalculateRounding(scaledValue, (int) System.Math.Round(scaledResolution));
				// Dividing back by the factor may leave a binary fraction error, so 3.25 is exact
				// but a result like 0.3 may not be.
				value = value / factor;
			}
			return value;
		}
		/// <summary>
		/// Compares the two values after rounding each to decimals with ties to even. Example:
		/// 0.125 and 0.12 at 2 decimals both become 0.12, so they are equal. Math.Round throws
		/// ArgumentOutOfRangeException when decimals is outside 0 to 15. MarshalAs U1 passes the
		/// bool across interop as a single byte.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool IsEqual(double d1, double d2, int decimals) {
			bool result;
			double rounded2;
			double rounded1 = System.Math.Round(d1, decimals, System.MidpointRounding.ToEven);
			rounded2 = System.Math.Round(d2, decimals, System.MidpointRounding.ToEven);
			result = rounded1 == rounded2;
			return result;
		}
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool IsEqual(double d1, double d2) {
			bool result;
			// The exact test must run first for infinities: two equal infinities subtract to NaN,
			// and NaN fails the tolerance test. NaN never matches anything, itself included.
			if (d1 == d2) {
				result = true;
			} else {
				double difference = System.Math.Abs(d1 - d2);
				// Example: 1.000001 and 1.000009 differ by 8e-6 and match. So do 1e-6 and 9e-6,
				// however far apart they are relative to their size.
				result = difference < Epsilon;
			}
			return result;
		}
		/// <summary>
		/// The presentation name of the default unit of a physical quantity.
		/// </summary>
		public static string GetDefaultUnitNamePresentation(string physicalQuantityId) {
			// A new factory is built on each call, and nothing is cached here.
			return new Ixrano.Sdp.Measurement.MeasurementFactory().GetDefaultUnitNamePresentation(physicalQuantityId);
		}
	}
}

namespace Ixrano.Sdp.Measurement {
	/// <summary>
	/// The status flags repeat the IMeasurement signatures, so one public property in an
	/// implementation satisfies both declarations. MarshalAs U1 makes each flag a one-byte bool in
	/// interop.
	/// </summary>
	public interface IContinuousMeasurement : Ixrano.Sdp.Measurement.IMeasurement {
		double Value { get; set; }
		double ValueInStandardUnit { get; set; }
		double MinValue { get; set; }
		double MaxValue { get; set; }
		double MinRecommended { get; set; }
		double MaxRecommended { get; set; }
		double Resolution { get; set; }
		int DecimalPlaces { get; set; }
		bool IsValueOutOfPrecision { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set; }
		bool ValueOutOfRange { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set; }
		bool SCOMMValueNotAvailable { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set; }
		bool SCOMMValueError { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set; }
		bool SCOMMCommunicationError { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set; }
	}
}

namespace Ixrano.Sdp.Measurement {
	/// <summary>
	/// Values has only a getter, but the IList it returns still offers methods to add and remove
	/// items.
	/// </summary>
	public interface IDiscreteMeasurement : Ixrano.Sdp.Measurement.IMeasurement {
		Ixrano.Sdp.Measurement.IDiscreteValue Value { get; set; }
		double ValueInStandardUnit { get; set; }
		System.Collections.Generic.IList<Ixrano.Sdp.Measurement.IDiscreteValue> Values { get; }
		string IxranoStateActivationValue { get; }
		bool ValueOutOfRange { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set; }
		bool SCOMMValueNotAvailable { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set; }
		bool SCOMMValueError { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set; }
		bool SCOMMCommunicationError { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set; }
	}
}

namespace Ixrano.Sdp.Measurement {
	public interface IDiscreteValue {
		string Name { get; set; }
		string NamePresentation { get; set; }
		string ImagePath { get; set; }
	}
}

namespace Ixrano.Sdp.Measurement {
	/// <summary>
	/// Tag holds any object the caller attaches. Unit can only be read here, while PhysicalQuantity
	/// can also be set.
	/// </summary>
	public interface IMeasurement {
		Ixrano.Sdp.Measurement.IPhysicalQuantity PhysicalQuantity { get; set; }
		Ixrano.Sdp.Measurement.IUnit Unit { get; }
		string TypeName { get; }
		Ixrano.Sdp.Measurement.MeasurementType Type { get; }
		object Tag { get; set; }
		bool ValueOutOfRange { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set; }
		bool SCOMMValueNotAvailable { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set; }
		bool SCOMMValueError { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set; }
		bool SCOMMCommunicationError { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get; [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set; }
	}
}

namespace Ixrano.Sdp.Measurement {
	/// <summary>
	/// Marshal takes an unmanaged pointer and returns an object of the type the caller names.
	/// </summary>
	public interface IMeasurementFactory {
		ToType Marshal<ToType>(System.IntPtr from);
		System.Globalization.NumberFormatInfo MeasurementFormatInfo { get; }
		string GetDefaultUnitNamePresentation(string physicalQuantityId);
		string GetDefaultUnit(string physicalQuantityId);
	}
}

namespace Ixrano.Sdp.Measurement {
	/// <summary>
	/// Units are looked up by name string. Convert takes both the source and the target unit
	/// explicitly.
	/// </summary>
	public interface IPhysicalQuantity {
		string ID { get; set; }
		string NamePresentation { get; set; }
		Ixrano.Sdp.Measurement.IUnit StandardUnit { get; set; }
		System.Collections.Generic.ICollection<Ixrano.Sdp.Measurement.IUnit> Units { get; set; }
		Ixrano.Sdp.Measurement.IUnit GetUnit(string name);
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		bool IsUnitSupported(string name);
		double Convert(double value, Ixrano.Sdp.Measurement.IUnit from, Ixrano.Sdp.Measurement.IUnit to);
	}
}

namespace Ixrano.Sdp.Measurement {
	public interface IUnit {
		string Name { get; set; }
		string NamePresentation { get; set; }
		double Factor { get; set; }
		double Offset { get; set; }
	}
}

namespace Ixrano.Sdp.Measurement {
	/// <summary>
	/// The explicit numbers fix each member's value, so reordering the members does not change what
	/// is stored or passed across interop.
	/// </summary>
	public enum MeasurementType {
		Continuous = 0,
		Discrete = 1,
		IxranoState = 2,
	}
}
