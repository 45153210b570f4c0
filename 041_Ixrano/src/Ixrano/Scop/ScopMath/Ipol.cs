/*
 * Table-lookup helpers: linear interpolation on a sampled curve, bilinear interpolation on a grid,
 * and a plane fit through three points taken from rows of TorqueAtRpm. Each lookup locates its
 * interval with FindIpolIndex, which returns an index k clamped to 1..Length-1, so the interval is
 * always [k-1, k]. Sample vectors must be ascending and hold at least two points.
 */
#region Kopia
namespace Ixrano.Scop.ScopMath
{
    #region

    using System;
    using System.Collections;
    using Ixrano.Scop.IO;

    #endregion

    public class Ipol
    {
        /// <summary>
        /// Performs linear interploationf for fOfxVec, based on the value <param name="ipolValue"> within the range for xVec </param>
        /// </summary>
        /// <param name="fOfxVec">List of points that defines a function, f(xVec)=fOfx </param>
        /// <param name="xVec">Points at which the function values are sampled </param>
        /// <param name="ipolValue">The value for which the corresponding function value is to be sampled </param>
        /// <param name="extrapolate">If false, return value equals the first/last result element if ipolValue is outside the range for xVec vector </param>
        /// <returns>fOfxVec evaluated at ipolValue</returns>
        public static double OneDimension(double[] fOfxVec, double[] xVec, double ipolValue, bool extrapolate)
        {

            int k;

            double kValue, res;

            // At or below the first sample with extrapolate, the line through the first two
            // samples is extended, then held between half of fOfxVec[0] and fOfxVec[0]. For
            // example, f=[100,200], x=[0,10] at -5 gives 50, which stays within [50,100].
            if (ipolValue <= xVec[0])
            {
                if (extrapolate)
                {
                    CalcOneDimFunctionValue(fOfxVec, xVec, ipolValue, 1, out kValue, out res);
                    res = Math.Max(fOfxVec[0] / 2, res);  //The max(..) ans min(..) ensures result limitation to be within the expected range
                    res = Math.Min(fOfxVec[0], res);
                }
                else
                {
                    res = fOfxVec[0];
                }
            }

            else if (ipolValue > xVec[xVec.Length - 1])
            {
                // Above the last sample, the last segment is extended, then held between
                // fOfxVec[last] and 1.5 times it. For example, f=[100,200], x=[0,10] at 20 gives
                // 300, exactly the cap.
                if (extrapolate)
                {
                    CalcOneDimFunctionValue(fOfxVec, xVec, ipolValue, xVec.Length - 1, out kValue, out res);
                    res = Math.Min(fOfxVec[xVec.Length - 1] * 1.5, res); //The max(..) ans min(..) ensures result limitation to be within the expected range
                    res = Math.Max(fOfxVec[xVec.Length - 1], res);
                }
                else
                {
                    res = fOfxVec[xVec.Length - 1];
                }
            }
            else
            {
                // An ipolValue equal to the last sample lands here, and the segment formula
                // returns fOfxVec[last] exactly.
                k = FindIpolIndex(ipolValue, xVec);
                CalcOneDimFunctionValue(fOfxVec, xVec, ipolValue, k, out kValue, out res);
            }
            return res;
        }

        private static void CalcOneDimFunctionValue(double[] fOfxVec, double[] xVec, double ipolValue, int indexInVev,
                                                    out double kValue, out double functionValue)
        {
            // This uses the segment ending at indexInVev, so the index must be at least 1.
            kValue = CalcKValue(fOfxVec[indexInVev - 1], fOfxVec[indexInVev], xVec[indexInVev - 1],
                                xVec[indexInVev]);
            functionValue = kValue * (ipolValue - xVec[indexInVev - 1]) + fOfxVec[indexInVev - 1];
        }


        /// <summary>
        /// The line is extended with no clamping. When x1 equals x2, the double division yields
        /// infinity or NaN.
        /// </summary>
        public static double ExtrapolateTwoPoints(double x1, double y1, double x2, double y2, double ePolvalue)
        {
            double k = (y2 - y1)/(x2 - x1);
            double res;
            double helpVar = ePolvalue - x1;
            res = k*helpVar + y1;
            return res;
        }

        private static double CalcKValue(double y1, double y2, double x1, double x2)
        {
            double res = (y2 - y1)/(x2 - x1);
            return res;
        }


        /// <summary>
        /// Clamps ipolValue into [vec[0], vec[lengthOfVec-1]], so TwoDimension never extrapolates.
        /// </summary>
        private static double BoundaryChecktValueInVec(double[] vec, double ipolValue, int lengthOfVec)
        {
            double res;

            if (ipolValue < vec[0])
            {
                res = vec[0];
            }
            else if (ipolValue > vec[lengthOfVec - 1])
            {
                res = vec[lengthOfVec - 1];
            }
            else
            {
                res = ipolValue;
            }

            return res;
        }

        /// <summary>
        /// Scans from index 1 and stops at the first sample strictly above ipolValue, never past
        /// Length-1. For vec=[0,10,20]: 5 gives 1, 10 gives 2, and 25 also gives 2.
        /// </summary>
        private static int FindIpolIndex(double ipolValue, double[] vec)
        {
            int index = 1;

            for (; index < vec.Length - 1; index++)
            {
                if (ipolValue < vec[index])
                {
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Calculates value from defined surface between four points dedfined by fOfXAndYVec.
        /// </summary>
        /// <param name="fOfXAndYVec"> Function f(x,y) values</param>
        /// <param name="xVec">Values of x</param>
        /// <param name="yVec">Values of y</param>
        /// <param name="ipolValueX">x value</param>
        /// <param name="ipolValueY">y value</param>
        /// <returns>Value of f(x,y)</returns>
        public static double TwoDimension(double[,] fOfXAndYVec, double[] xVec, double[] yVec, double ipolValueX,
                                          double ipolValueY)
        {
            // Queries outside the grid are first moved onto its edge.
            ipolValueX = BoundaryChecktValueInVec(xVec, ipolValueX, xVec.Length);
            ipolValueY = BoundaryChecktValueInVec(yVec, ipolValueY, yVec.Length);

            int i = FindIpolIndex(ipolValueX, xVec);
            int j = FindIpolIndex(ipolValueY, yVec);

            //Bilinear interpolation from Wolfram http://mathworld.wolfram.com/BilinearInterpolation.html
            double dx = ipolValueX - xVec[i - 1];
            // Each corner is weighted by the area of the sub-rectangle opposite it. At a cell's
            // midpoint, all four weights are equal and the result is the mean of the corners.
            double dx1 = xVec[i] - ipolValueX;
            double dy = ipolValueY - yVec[j - 1];
            double dy1 = yVec[j] - ipolValueY;
            double dxdy = dx*dy;
            double dxdy1 = dx*dy1;
            double dx1dy = dx1*dy;
            double dx1dy1 = dx1*dy1;
            // results equals the cell area (xVec[i]-xVec[i-1])*(yVec[j]-yVec[j-1]), so dividing by
            // it normalises the weights. A repeated x or y sample makes it zero.
            double results = dxdy + dxdy1 + dx1dy + dx1dy1;
            double retval = 0;

            // The first array index follows xVec and the second follows yVec.
            retval = dxdy*fOfXAndYVec[i, j] + dxdy1*fOfXAndYVec[i, j - 1] + dx1dy*fOfXAndYVec[i - 1, j] +
                     dx1dy1*fOfXAndYVec[i - 1, j - 1];
            retval = retval/results;
            return retval;
        }

        public static double TwoDimensionTri(ArrayList list, double x, double y)
        {
            double[] rpmVector;
            double[] helpVector;

            double[,] tri = new double[3, 3];

            // An empty table returns -1.0.
            if (list.Count == 0)
            {
                return -1.0;
            }
            rpmVector = new double[list.Count];
            double result;
            int q1;

            int i = 0;
            for (; i < list.Count; i++)
            {
                TorqueAtRpm torqueAtRpmStruct = (TorqueAtRpm) list[i];
                rpmVector[i] = torqueAtRpmStruct.rpmMean;
            }
            // Rows must rise by rpmMean. Row q1-1 (A) and row q1 (B) bracket x.
            q1 = FindIpolIndex(x, rpmVector);
            TorqueAtRpm
                sizeOfTorqueAtRpmForA = (TorqueAtRpm) list[q1 - 1];
            helpVector = new double[sizeOfTorqueAtRpmForA.torque.Count];
            sizeOfTorqueAtRpmForA.torque.CopyTo(helpVector);
            // In row A, torque samples q3 and q4 bracket y.
            int q3 = FindIpolIndex(y, helpVector) - 1;
            int q4 = q3 + 1;
            TorqueAtRpm
                sizeOfTorqueAtRpmForB = (TorqueAtRpm) list[q1];
            helpVector = new double[sizeOfTorqueAtRpmForB.torque.Count];
            sizeOfTorqueAtRpmForB.torque.CopyTo(helpVector);
            // Row B supplies one point: the lower bracketing sample, moved up by one when the
            // upper sample is closer to y.
            int q2 = FindIpolIndex(y, helpVector) - 1;
            // If row B holds a single torque sample, reading q2+1 throws. The empty catch leaves
            // q2 at 0.
            try
            {
                if (Math.Abs(helpVector[q2] - y) > Math.Abs(helpVector[q2 + 1] - y))
                {
                    q2++;
                }
            }
            catch
            {
            }
            //Triange for interpolation.
            tri[0, 0] = sizeOfTorqueAtRpmForA.rpmMean;
            tri[0, 1] = (double) sizeOfTorqueAtRpmForA.torque[q3];
            tri[0, 2] = (double) sizeOfTorqueAtRpmForA.fuelCon[q3];
            tri[1, 0] = sizeOfTorqueAtRpmForA.rpmMean;
            tri[1, 1] = (double) sizeOfTorqueAtRpmForA.torque[q4];
            tri[1, 2] = (double) sizeOfTorqueAtRpmForA.fuelCon[q4];
            tri[2, 0] = sizeOfTorqueAtRpmForB.rpmMean;
            tri[2, 1] = (double) sizeOfTorqueAtRpmForB.torque[q2];
            tri[2, 2] = (double) sizeOfTorqueAtRpmForB.fuelCon[q2];
            // The plane through two (rpm, torque, fuel) points of row A and one of row B is
            // evaluated at (x, y).
            result = TriangleInterpolation(x, y, tri);

            // NaN, for example when all three points coincide, is replaced by 115. An infinite
            // result is returned unchanged.
            if (double.IsNaN(result))
            {
                result = 115;
            }
            return result;
        }

        /// <summary>
        /// A, B and C form the normal of the plane through the three points, and D places it.
        /// Solving for z needs C non-zero, meaning the points must not be collinear in x-y. For
        /// example, (0,0,0), (1,0,1) and (0,1,2) give z = x + 2y.
        /// </summary>
        public static double TriangleInterpolation(double x, double y, double[,] tri)
        {
            double res ;
            double x1 = tri[0, 0];
            double y1 = tri[0, 1];
            double z1 = tri[0, 2];
            double x2 = tri[1, 0];
            double y2 = tri[1, 1];
            double z2 = tri[1, 2];
            double x3 = tri[2, 0];
            double y3 = tri[2, 1];
            double z3 = tri[2, 2];

            double A = y1*(z2 - z3) + y2*(z3 - z1) + y3*(z1 - z2);
            double B = z1*(x2 - x3) + z2*(x3 - x1) + z3*(x1 - x2);
            double C = x1*(y2 - y3) + x2*(y3 - y1) + x3*(y1 - y2);
            double D = -A*x1 - B*y1 - C*z1;

            double zVal = ((-A/C)*x + (-B/C)*y + (-D/C));

            res = zVal;

            return res;
        }
    }

    /// <summary>
    /// A plain x, y, z triple, set through the constructor.
    /// </summary>
    public struct Point
    {
        public double x;
        public double y;
        public double z;

        public Point(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}

#endregion
