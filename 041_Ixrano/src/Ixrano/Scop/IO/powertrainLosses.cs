/*
 * Splits powertrain losses into retarder, gearbox, exhaust or engine brake, and final gear parts,
 * which powertrainTotal sums.
 */
namespace Ixrano.Scop.IO
{
	public struct powertrainLosses
	{
		private double Retarder;

		private double Gearbox;

		private double ExhaustbrakeOrEnginebrake;

		private double FinalGear;

		private double PowertrainTotal;

		/// <summary>
		/// No setter; each read adds the four parts and stores the sum in PowertrainTotal, so for
		/// example 1.5 + 2 + 3 + 0 gives 6.5.
		/// </summary>
		public double powertrainTotal
		{
			get
			{
				PowertrainTotal = finalGear + exhaustbrakeOrEnginebrake + gearbox + retarder;
				return PowertrainTotal;
			}
		}

		public double finalGear
		{
			get
			{
				return FinalGear;
			}
			set
			{
				FinalGear = value;
			}
		}

		public double exhaustbrakeOrEnginebrake
		{
			get
			{
				return ExhaustbrakeOrEnginebrake;
			}
			set
			{
				ExhaustbrakeOrEnginebrake = value;
			}
		}

		public double gearbox
		{
			get
			{
				return Gearbox;
			}
			set
			{
				Gearbox = value;
			}
		}

		public double retarder
		{
			get
			{
				return Retarder;
			}
			set
			{
				Retarder = value;
			}
		}
	}
}
