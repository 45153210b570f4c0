namespace Ixrano.Scop.Component
{
    using Ixrano.Scop.IO;
    using Ixrano.Scop.Phys;
    using Ixrano.Scop.ScopMath;
    using System;

    public class Rearaxel
    {
        /// <summary>
        /// Picks the ratio from driveAxleRatios whose engine speed at the given velocity in top
        /// gear is closest to targetEngineSpeed.
        /// </summary>
        public static double OptimizedRearAxelRatio(VehicleData vehicle, double velocity, double targetEngineSpeed)
        {
            double num = RecomendedEndGearRatio(vehicle, velocity, targetEngineSpeed);
            return num;
        }

        /// <summary>
        /// Targets the midpoint of the two recommended engine speeds, e.g. 1100 and 1500 give 1300.
        /// </summary>
        public static double OptimizedRearAxelRatio(VehicleData vehicle, double velocity)
        {
            double num = (vehicle.engineData_str.recomendedEngineSpeed[0] + vehicle.engineData_str.recomendedEngineSpeed[1]) / 2.0;
            double num2 = RecomendedEndGearRatio(vehicle, velocity, num);
            return num2;
        }

        private static double RecomendedEndGearRatio(VehicleData vehicle, double velocity, double targetEngineSpeed)
        {
            // The top gear is used, so the chosen ratio matches cruising in the highest gear.
            int length = vehicle.gearboxData_str.numberOfGears;
            // Stays -1 when driveAxleRatios is empty, and that -1 is then written back to
            // ratioFinalGear.
            double num2 = -1.0;
            double num3 = 99999.0;
            for (int i = 0; i < vehicle.rearAxleData_str.driveAxleRatios.Length; i++)
            {
                // CalculateEngineSpeed reads ratioFinalGear from the vehicle, so each candidate is
                // stored before the call.
                vehicle.rearAxleData_str.ratioFinalGear = vehicle.rearAxleData_str.driveAxleRatios[i];
                double num5 = Engine.CalculateEngineSpeed(velocity, length, vehicle);
                double num6 = Math.Abs((double) (targetEngineSpeed - num5));
                // Strict comparison keeps the first ratio on a tie.
                if (num3 > num6)
                {
                    num2 = vehicle.rearAxleData_str.ratioFinalGear;
                    num3 = num6;
                }
            }
            // Leaves the vehicle set to the best ratio rather than the last one tried.
            vehicle.rearAxleData_str.ratioFinalGear = num2;
            return num2;
        }

        public static double CalcPropSpeed(VehicleData vehicle, double speed)
        {
            return (speed / vehicle.tireRadius) * vehicle.rearAxleData_str.ratioFinalGear;
        }

        public static double calcRearAxleLosses(double rpm, double torque, VehicleData vehicle)
        {
            double num = Ipol.TwoDimension(RearAxleData_str.lossMatrix, RearAxleData_str.LossMatrixRpm, RearAxleData_str.LossMatrixtorque, rpm, torque);
            // Shifts the interpolated loss by the configured axle efficiency plus 0.02.
            double num2 = num - (1.0 - (vehicle.rearAxleData_str.driveAxleEfficiency + 0.02));
            // Returns the lost torque, not the torque passed on.
            double num3 = torque * (1.0 - num2);
            return num3;
        }
    }
}
