/*
 * Holds five flags for climate categories from very cold to very hot, each wrapped by a
 * pass-through property.
 */
namespace Ixrano.Scop.IO
{
	public struct climate
	{
		/// <summary>
		/// Nothing ties the flags together, so any number of them, from none to all five, may be
		/// true at once; a default instance has all of them false.
		/// </summary>
		private bool veryCold;

		private bool coldNeverHot;

		private bool mixed;

		private bool hotNeverCold;

		private bool veryHot;

		public bool VeryCold
		{
			get
			{
				return veryCold;
			}
			set
			{
				veryCold = value;
			}
		}

		public bool ColdNeverHot
		{
			get
			{
				return coldNeverHot;
			}
			set
			{
				coldNeverHot = value;
			}
		}

		public bool Mixed
		{
			get
			{
				return mixed;
			}
			set
			{
				mixed = value;
			}
		}

		public bool HotNeverCold
		{
			get
			{
				return hotNeverCold;
			}
			set
			{
				hotNeverCold = value;
			}
		}

		public bool VeryHot
		{
			get
			{
				return veryHot;
			}
			set
			{
				veryHot = value;
			}
		}
	}
}
