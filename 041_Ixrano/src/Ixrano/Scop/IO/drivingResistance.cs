/*
 * Splits driving resistance into grade, rolling and air parts whose sum is Total.
 */
namespace Ixrano.Scop.IO
{
	public struct drivingResistance
	{
		private double mgSinAlpha;

		private double rolling;

		private double air;

		private double total;

		/// <summary>
		/// Total has no setter; each read recomputes the sum and stores it, so for example 2000 +
		/// 1500 + 3000 gives 6500.
		/// </summary>
		public double Total
		{
			get
			{
				total = mgSinAlpha + rolling + air;
				return total;
			}
		}

		public double MgSinAlpha
		{
			get
			{
				return mgSinAlpha;
			}
			set
			{
				mgSinAlpha = value;
			}
		}

		public double Air
		{
			get
			{
				return air;
			}
			set
			{
				air = value;
			}
		}

		public double Rolling
		{
			get
			{
				return rolling;
			}
			set
			{
				rolling = value;
			}
		}
	}
}
