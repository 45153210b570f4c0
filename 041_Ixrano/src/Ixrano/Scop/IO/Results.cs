#region Kopia
namespace Ixrano.Scop.IO
{
    #region

    using System.Windows.Forms;

    #endregion

    /// <summary>
	/// Contain structs that consist of results from simulations
	/// </summary>
    internal class Results
    {
    }
}

#endregion
