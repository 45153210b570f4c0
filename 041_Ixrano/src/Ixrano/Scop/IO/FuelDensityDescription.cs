/*
 * A fuel's id, name and density, each held as a string.
 */
#region Kopia
namespace Ixrano.Scop.IO
{
	public struct FuelDensityDescription
	{
		public string Id;
		public string name;
		public string density;
	}
}

#endregion
