/*
 * Adds powertrain losses to driving resistance, and both parts recompute their own sums on every
 * read of Total.
 */
namespace Ixrano.Scop.IO
{
	public struct totalDrivingResistance
	{
		public drivingResistance drivingResistance;

		public powertrainLosses powertrainLosses;

		private double total;

		public double Total
		{
			get
			{
				total = powertrainLosses.powertrainTotal + drivingResistance.Total;
				return total;
			}
		}
	}
}
