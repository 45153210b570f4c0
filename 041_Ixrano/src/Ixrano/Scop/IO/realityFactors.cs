/*
 * Holds simulated and real-world fuel and AdBlue figures, driver skill and driving style, and
 * derives correction ratios from them.
 */
using Se.Ixrano.Buc.Data;

namespace Ixrano.Scop.IO
{
	public struct realityFactors
	{
		public double fuelScop;

		public DriverSkill driverSkill;

		public double AdBlueScop;

		public double AdBlueReality;

		public double fuelReality;

		private double adBlueCorrection;

		private double fuelCorrection;

		public string StarsDrivingStyle;

		/// <summary>
		/// Divides the real figure by the simulated one when both are positive (for example, 33 /
		/// 30 = 1.1) and returns 1.0 otherwise. FuelCorrection does the same with the fuel pair,
		/// and each read also stores the ratio in its private field.
		/// </summary>
		public double AdBlueCorrection
		{
			get
			{
				double result;
				if (AdBlueReality > 0.0 && AdBlueScop > 0.0)
				{
					result = (adBlueCorrection = AdBlueReality / AdBlueScop);
				}
				else
				{
					result = (adBlueCorrection = 1.0);
				}
				return result;
			}
		}

		public double FuelCorrection
		{
			get
			{
				if (fuelReality > 0.0 && fuelScop > 0.0)
				{
					fuelCorrection = fuelReality / fuelScop;
				}
				else
				{
					fuelCorrection = 1.0;
				}
				return fuelCorrection;
			}
		}
	}
}
