/*
 * Stores results for three sorts: three cruise speeds and three deceleration points for each sort,
 * plus idle time, fuel consumption and urea consumption, 27 doubles in all. Equals compares every
 * one of them.
 */
namespace Ixrano.Scop.IO
{
	public struct SortCycleSpeed
	{
		/// <summary>
		/// Names follow the pattern quantity, point index 1–3, then Sort1–Sort3. Unlike
		/// ConfigSettings_str, where the first deceleration point is shared by sorts 1 and 2, every
		/// sort here has its own three points.
		/// </summary>
		public double cruiseSpeed1Sort1;

		public double cruiseSpeed2Sort1;

		public double cruiseSpeed3Sort1;

		public double cruiseSpeed1Sort2;

		public double cruiseSpeed2Sort2;

		public double cruiseSpeed3Sort2;

		public double cruiseSpeed1Sort3;

		public double cruiseSpeed2Sort3;

		public double cruiseSpeed3Sort3;

		public double decelerationPoint1Sort1;

		public double decelerationPoint2Sort1;

		public double decelerationPoint3Sort1;

		public double decelerationPoint1Sort2;

		public double decelerationPoint2Sort2;

		public double decelerationPoint3Sort2;

		public double decelerationPoint1Sort3;

		public double decelerationPoint2Sort3;

		public double decelerationPoint3Sort3;

		/// <summary>
		/// Idle time, fuel consumption and urea consumption have one value per sort rather than one
		/// per point.
		/// </summary>
		public double idlingTimeSort1;

		public double idlingTimeSort2;

		public double idlingTimeSort3;

		public double fuelConsumptionSort1;

		public double fuelConsumptionSort2;

		public double fuelConsumptionSort3;

		public double ureaConsumptionSort1;

		public double ureaConsumptionSort2;

		public double ureaConsumptionSort3;

		public override bool Equals(object obj)
		{
			// obj must be a boxed SortCycleSpeed; unboxing null or another type throws.
			SortCycleSpeed sortCycleSpeed = (SortCycleSpeed)obj;
			// Each field uses double.Equals, so NaN matches NaN and 0.0 matches -0.0. Any numeric
			// difference, however small (such as 1.0 against 1.0000000001), makes the whole result
			// false.
			return cruiseSpeed1Sort1.Equals(sortCycleSpeed.cruiseSpeed1Sort1) && cruiseSpeed2Sort1.Equals(sortCycleSpeed.cruiseSpeed2Sort1) && cruiseSpeed3Sort1.Equals(sortCycleSpeed.cruiseSpeed3Sort1) && cruiseSpeed1Sort2.Equals(sortCycleSpeed.cruiseSpeed1Sort2) && cruiseSpeed2Sort2.Equals(sortCycleSpeed.cruiseSpeed2Sort2) && cruiseSpeed3Sort2.Equals(sortCycleSpeed.cruiseSpeed3Sort2) && cruiseSpeed1Sort3.Equals(sortCycleSpeed.cruiseSpeed1Sort3) && cruiseSpeed2Sort3.Equals(sortCycleSpeed.cruiseSpeed2Sort3) && cruiseSpeed3Sort3.Equals(sortCycleSpeed.cruiseSpeed3Sort3) && decelerationPoint1Sort1.Equals(sortCycleSpeed.decelerationPoint1Sort1) && decelerationPoint2Sort1.Equals(sortCycleSpeed.decelerationPoint2Sort1) && decelerationPoint3Sort1.Equals(sortCycleSpeed.decelerationPoint3Sort1) && decelerationPoint1Sort2.Equals(sortCycleSpeed.decelerationPoint1Sort2) && decelerationPoint2Sort2.Equals(sortCycleSpeed.decelerationPoint2Sort2) && decelerationPoint3Sort2.Equals(sortCycleSpeed.decelerationPoint3Sort2) && decelerationPoint1Sort3.Equals(sortCycleSpeed.decelerationPoint1Sort3) && decelerationPoint2Sort3.Equals(sortCycleSpeed.decelerationPoint2Sort3) && decelerationPoint3Sort3.Equals(sortCycleSpeed.decelerationPoint3Sort3) && idlingTimeSort1.Equals(sortCycleSpeed.idlingTimeSort1) && idlingTimeSort2.Equals(sortCycleSpeed.idlingTimeSort2) && idlingTimeSort3.Equals(sortCycleSpeed.idlingTimeSort3) && fuelConsumptionSort1.Equals(sortCycleSpeed.fuelConsumptionSort1) && fuelConsumptionSort2.Equals(sortCycleSpeed.fuelConsumptionSort2) && fuelConsumptionSort3.Equals(sortCycleSpeed.fuelConsumptionSort3) && ureaConsumptionSort1.Equals(sortCycleSpeed.ureaConsumptionSort1) && ureaConsumptionSort2.Equals(sortCycleSpeed.ureaConsumptionSort2) && ureaConsumptionSort3.Equals(sortCycleSpeed.ureaConsumptionSort3);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
