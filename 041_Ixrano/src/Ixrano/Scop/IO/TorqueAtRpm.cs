/*
 * One engine-speed row: rpmMean with parallel torque and fuel lists. Ipol.TwoDimensionTri reads
 * this row and casts each element of these lists to double.
 */
#region Kopia
namespace Ixrano.Scop.IO
{
    #region

    using System.Collections;

    #endregion

    public struct TorqueAtRpm
    {
        public ArrayList torque;
        public ArrayList fuelCon;
        public double rpmMean;
    }
}

#endregion
