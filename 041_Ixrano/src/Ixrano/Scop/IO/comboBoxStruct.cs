/*
 * Pairs a display name with an integer fuel-type code for a list entry; both values are set and
 * read through the two properties.
 */
namespace Ixrano.Scop.IO
{
	public struct comboBoxStruct
	{
		private int fuelTypeSpecific;

		private string displayName;

		public void SetItem(string displayName, string FuelTypeSpecific)
		{
		}

		public string DisplayName
		{
			get
			{
				return displayName;
			}
			set
			{
				displayName = value;
			}
		}

		public int FuelTypeSpecific
		{
			get
			{
				return fuelTypeSpecific;
			}
			set
			{
				fuelTypeSpecific = value;
			}
		}
	}
}
