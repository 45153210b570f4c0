/*
 * Two doubles, x1 and x2, with no behaviour.
 */
#region Kopia
namespace Ixrano.Scop.ScopMath

{
	#region


	#endregion


    public struct x2Root_str
    {
        public double x1;
        public double x2;
    }
}

#endregion
