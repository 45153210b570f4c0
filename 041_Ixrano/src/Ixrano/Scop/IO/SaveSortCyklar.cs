/*
 * Identifies a saved sort-cycle result by six strings, each compared ordinally with string.Equals.
 */
namespace Ixrano.Scop.IO
{
	public struct SaveSortCyklar
	{
		public string engine;

		public string gearBox;

		public string axleGearType;

		public string rearAxelRatio;

		public string tireDim;

		public string GTW;

		public override bool Equals(object obj)
		{
			SaveSortCyklar saveSortCyklar = (SaveSortCyklar)obj;
			// All six fields must be non-null on this instance, and obj must be a boxed
			// SaveSortCyklar.
			return engine.Equals(saveSortCyklar.engine) && gearBox.Equals(saveSortCyklar.gearBox) && axleGearType.Equals(saveSortCyklar.axleGearType) && rearAxelRatio.Equals(saveSortCyklar.rearAxelRatio) && tireDim.Equals(saveSortCyklar.tireDim) && GTW.Equals(saveSortCyklar.GTW);
		}

		public override int GetHashCode()
		{
			// Adds four string lengths to the hash of the rear axle ratio string; tireDim is not
			// included.
			return engine.Length + gearBox.Length + axleGearType.Length + rearAxelRatio.GetHashCode() + GTW.Length;
		}
	}
}
