#region Kopia
namespace Ixrano.Scop.IO
{
    #region


    #endregion

    /// <summary>
	/// A structure holding data that is precalculatable and does not need to be recalculated for all tests.
	/// </summary>
	public struct ScopPreCalcOption
	{
		/// <summary>
		/// Both arrays stay null until they are filled.
		/// </summary>
		public RoadDescription[] selectebleRoads;
		public SurfaceDescription[] selectebleSurfaces;
	}
}

#endregion
