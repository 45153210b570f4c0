/*
 * Small numeric helpers: a linear and a quadratic solver, polynomial evaluation, power and
 * consumption formulas, array maximum and engine angular acceleration. The classes do not depend
 * on each other and keep no fields. Some methods are static. StaticFuelCons, TotalFuelUreaSortC
 * and EngineDerivative are instance methods, so an object has to be created to call them even
 * though it holds nothing.
 */
using System;

namespace Ixrano.Scop.ScopMath
{
    public class EquationSolv
    {
        public static double Linjar(double kValue, double mValue)
        {
            //Function to solv first gradient equation k*x+m=0
            double result = -mValue / kValue;
            // Returns x = -m/k. A k of 0 gives ±Infinity, or NaN when m is also 0.
            return (result);
        }
        public static x2Root_str SecondOrder(double aValue, double bValue, double cValue)
        {
            x2Root_str returnValue = new x2Root_str();
            // Uses the quadratic formula rewritten as -b/2a ± sqrt(b²/4a² - c/a), with x1 the plus
            // root. For a=1, b=-3, c=2 this is 1.5 ± sqrt(0.25), so x1 = 2 and x2 = 1. A negative
            // term under the root makes Math.Sqrt return NaN for both roots, and a = 0 gives
            // non-finite values.
            returnValue.x1 = ((-bValue) / (2 * aValue)) + Math.Sqrt((bValue * bValue) / (4 * aValue * aValue) - cValue / aValue);
            returnValue.x2 = ((-bValue) / (2 * aValue)) - Math.Sqrt((bValue * bValue) / (4 * aValue * aValue) - cValue / aValue);
            return returnValue;
        }
    }

    public class Polynomia
    {
        public static double PolynomValue2O(double a, double b, double c, double value)
        {
            double returnvalue = a * value * value + b * value + c;
            return returnvalue;
        }
    }

    public class PowerConvertion
    {
        public static double PowConv(double p, double Q, double efficiency)
        {
            // Reduces to p*Q/(600*efficiency), rounded to a whole number with midpoint-to-even.
            // Example: p=200, Q=60, efficiency 0.5 gives 12000/300 = 40.
            double Consumtion = p * 100000 * Q / (60000000 * efficiency);
            double result = Math.Round(Consumtion);
            return result;
        }

        public static double rpmAndTorqueToPower(double torque, double rpm)
        {
            // Torque times angular speed (rpm·2π/60), divided by 1000. For example, 1000 with 1500
            // rpm gives about 157.08.
            return torque * rpm * 2 * Math.PI / 60 / 1000;
        }
    }

    public class StaticFuelConsumptionSortC
    {
        public double[] StaticFuelCons(double[] fuelConsumption, double cruiseSpeedIn_m_per_s, double timeAtCruiseSpeed)
        {
            double[] result = new double[2];
            double cruiseSpeed = cruiseSpeedIn_m_per_s;
            double time = timeAtCruiseSpeed;
            double[] fuelConsumptions = fuelConsumption;
            // Both entries work out to fuelConsumption[i] * speed * time / 100000. Example: speed
            // 20 and time 1000 give distance 2, so an entry of 30 becomes 3 * 2 = 6. The input
            // array needs at least two elements.
            double distance = (cruiseSpeed * (time)) / 10000;
            double fuelConsumptioHeatPower = (fuelConsumptions[0] / 10) * (distance);
            double fuelConsumptionBrakePower = (fuelConsumptions[1] / 10) * (distance);

            result[0] = fuelConsumptioHeatPower;
            result[1] = fuelConsumptionBrakePower;

            return result;
        }
    }

    public class TotalConsumptionSortC
    {
        public double[] TotalFuelUreaSortC(double[] fuelUreaConsDuringCruise, double[] fuelUreaConsDuringAccRet)
        {
            double[] result = new double[2];
            result[0] = fuelUreaConsDuringCruise[0] + fuelUreaConsDuringAccRet[0];
            // The second sum takes index 3 of the accelerate/retard array, so that array must have
            // at least four elements.
            result[1] = fuelUreaConsDuringCruise[1] + fuelUreaConsDuringAccRet[3];
            return result;
        }
    }

    #region CommonFunctions
    public class Common
    {
        /// <summary>
        /// Function to get the biggest value in a matrix
        /// </summary>
        /// <param name="array">the matrix</param>
        /// <returns>the biggest value in the array</returns>
        public static double GetMax(double[] array)
        {
            // Seeds the maximum with the first element, so an empty array throws
            // IndexOutOfRangeException. A NaN later in the array is skipped because comparisons
            // with NaN are false.
            double result = array[0];
            foreach (double i in array)
            {
                if (result < i)
                {
                    result = i;
                }
            }
            return result;
        }
    }
    #endregion CommonFunctions

    #region GetEngineDerivative
    public class GetEngineDerivative
    {

        public double EngineDerivative(double engineTorque, double absorptionTorque, double engineInertia)
        {
            //Eq. 3.1.2.3
            double result = (engineTorque - absorptionTorque) / engineInertia;
            return result;
        }
    }
    #endregion GetEngineDerivative
}
