/*
 * Chooses the drive axle ratio that puts the engine nearest a target speed in top gear, converts
 * road speed to propeller shaft speed, and computes rear-axle torque losses from a shared loss
 * matrix adjusted by the vehicle's axle efficiency.
 */
namespace Ixrano.Scop.Component
{
    using Ixrano.Scop.IO;
    using Ixrano.Scop.Phys;
    using Ixrano.Scop.ScopMath;
    using System;

    public class Rearaxel
    {
        public static double OptimizedRearAxelRatio(VehicleData vehicle, double velocity, double targetEngineSpeed)
        {
            double ratio = RecomendedEndGearRatio(vehicle, velocity, targetEngineSpeed);
            return ratio;
        }

        public static double OptimizedRearAxelRatio(VehicleData vehicle, double velocity)
        {
            // The default target is the midpoint of the two recommended engine speeds, e.g. 1100
            // and 1300 give 1200.
            double targetEngineSpeed = (vehicle.engineData_str.recomendedEngineSpeed[0] + vehicle.engineData_str.recomendedEngineSpeed[1]) / 2.0;
            double ratio = RecomendedEndGearRatio(vehicle, velocity, targetEngineSpeed);
            return ratio;
        }

        private static double RecomendedEndGearRatio(VehicleData vehicle, double velocity, double targetEngineSpeed)
        {
            int topGear = vehicle.gearboxData_str.numberOfGears;
            double bestRatio = -1.0;
            double smallestDifference = 99999.0;
            for (int i = 0; i < vehicle.rearAxleData_str.driveAxleRatios.Length; i++)
            {
                // Each candidate is written into the vehicle before the engine speed is computed,
                // and the winner is written back at the end, so calling this changes the vehicle's
                // final gear ratio.
                vehicle.rearAxleData_str.ratioFinalGear = vehicle.rearAxleData_str.driveAxleRatios[i];
                double engineSpeed = Engine.CalculateEngineSpeed(velocity, topGear, vehicle);
                double difference = Math.Abs(targetEngineSpeed - engineSpeed);
                // The strict comparison keeps the first ratio on ties; with an empty ratio list,
                // -1 is stored and returned.
                if (smallestDifference > difference)
                {
                    bestRatio = vehicle.rearAxleData_str.ratioFinalGear;
                    smallestDifference = difference;
                }
            }
            vehicle.rearAxleData_str.ratioFinalGear = bestRatio;
            return bestRatio;
        }

        public static double CalcPropSpeed(VehicleData vehicle, double speed)
        {
            // Speed over tire radius gives wheel angular speed, which the final gear ratio scales
            // to shaft speed.
            return (speed / vehicle.tireRadius) * vehicle.rearAxleData_str.ratioFinalGear;
        }

        public static double calcRearAxleLosses(double rpm, double torque, VehicleData vehicle)
        {
            // The loss matrix is static on RearAxleData_str, so every vehicle shares one
            // efficiency map, shifted per vehicle.
            double matrixValue = Ipol.TwoDimension(RearAxleData_str.lossMatrix, RearAxleData_str.LossMatrixRpm, RearAxleData_str.LossMatrixtorque, rpm, torque);
            // With driveAxleEfficiency 0.96 the shift is 0.02, so a matrix value of 0.97 becomes
            // 0.95 and 5 percent of the torque is lost.
            double adjustedEfficiency = matrixValue - (1.0 - (vehicle.rearAxleData_str.driveAxleEfficiency + 0.02));
            double lostTorque = torque * (1.0 - adjustedEfficiency);
            return lostTorque;
        }
    }
}
