/*
 * Derives vehicle speeds and wheel traction force from engine, gearbox, retarder and rear-axle
 * data. CalculateTractionForce carries torque down the driveline: retarder idle drag and gearbox
 * losses in an order set by the retarder position, then rear-axle losses, the final drive ratio
 * and division by tire radius. CalculateVelocity calls it repeatedly while stepping speed upward
 * from the gearbox recommendation. All methods are static and read the VehicleData passed to them.
 */
namespace Ixrano.Scop.Component
{
    using Ixrano.Scop.IO;
    using Ixrano.Scop.Phys;
    using Ixrano.Scop.ScopMath;
    using System;

    public class Common
    {
        public static double CalculateLowestVelcoity(VehicleData vehicle, double resistanceForce, int gear)
        {
            double lowestVelocity;
            double neededTorque = Engine.CalculateEngineTorque(resistanceForce, 1000.0, gear, vehicle);
            // Looks up the engine speed that matches the needed torque in the rpmTorque table,
            // then raises it to at least idle speed so the result is never below what idling in
            // this gear gives.
            double engineSpeed = Ipol.OneDimension(vehicle.engineData_str.rpmTorque[0], vehicle.engineData_str.rpmTorque[1], neededTorque, true);
            engineSpeed = Math.Max(engineSpeed, vehicle.engineData_str.idleEngineSpeed);
            lowestVelocity = Enviroment.CalculateVelocity(engineSpeed, gear, vehicle);
            return lowestVelocity;
        }

        public static double[] CalculateVelocity(double velocity, double slope, VehicleData vehicle)
        {
            double resistanceForce = 0.0;
            double brakeTorque = 0.0;
            double engineSpeed;
            double tractionForce;
            int recommendedGear;
            // The recommendation array holds speed in slot 0 and gear in slot 1; the same array is
            // returned with only slot 0 replaced.
            double[] recommendation = GearBox.gearRecommendation(velocity, slope, vehicle);
            velocity = recommendation[0];
            recommendedGear = (int) recommendation[1];
            // The search window is allowedSwung divided by 3.6 above the start, and the step is a
            // tenth of that window with a floor of 0.01; for allowedSwung 5 the window is about
            // 1.389 and the step about 0.139.
            double maxVelocity = velocity + (vehicle.allowedSwung / 3.6);
            double velocityStep = vehicle.allowedSwung / 36.0;
            velocityStep = Math.Max(velocityStep, 0.01);
            double netForce = -1.0;
            // Steps speed up until resistance plus traction (with brake torque from the rpmBrake
            // table at the resulting engine speed) turns positive or the window is exceeded;
            // netForce starts at -1 so the loop always runs at least once.
            while ((netForce <= 0.0) && (velocity <= maxVelocity))
            {
                velocity += velocityStep;
                resistanceForce = Enviroment.CalculateDrivingResistance(velocity, slope, vehicle).Total;
                engineSpeed = Engine.CalculateEngineSpeed(velocity, recommendedGear, vehicle);
                brakeTorque = Ipol.OneDimension(vehicle.engineData_str.rpmBrake[2], vehicle.engineData_str.rpmBrake[0], engineSpeed, true);
                tractionForce = CalculateTractionForce(brakeTorque, engineSpeed, recommendedGear, vehicle);
                netForce = resistanceForce + tractionForce;
            }
            // Backs off one step to the last speed tried before the loop ended.
            velocity -= velocityStep;
            recommendation[0] = velocity;
            return recommendation;
        }

        public static double CalculateMaxSpeedAtMaxPower(VehicleData vehicle)
        {
            // The gear count itself is passed as the gear number, so the top gear is used.
            double maxSpeed = Enviroment.CalculateVelocity(vehicle.engineData_str.maxPowerRpm, vehicle.gearboxData_str.numberOfGears, vehicle);
            return maxSpeed;
        }

        public static double CalculateTractionForce(double torque, double rpm, int gear, VehicleData vehicle)
        {
            // A primary retarder loses its idle torque before the gearbox ratio is applied;
            // otherwise the drag is taken off the already multiplied gearbox output torque.
            if (vehicle.gearboxData_str.retarder)
            {
                if (vehicle.gearboxData_str.retarderData_str.primaryRetarder)
                {
                    ChangeInTorqueAfterRetarder(rpm, gear, vehicle, ref torque);
                    ChangeInTorqueAfterGearbox(rpm, gear, vehicle, ref torque);
                }
                else
                {
                    ChangeInTorqueAfterGearbox(rpm, gear, vehicle, ref torque);
                    ChangeInTorqueAfterRetarder(rpm, gear, vehicle, ref torque);
                }
            }
            else
            {
                ChangeInTorqueAfterGearbox(rpm, gear, vehicle, ref torque);
            }
            // Rear-axle losses are looked up at rpm divided by the gear ratio, the gearbox output
            // speed, before the final drive multiplies torque.
            torque -= Rearaxel.calcRearAxleLosses(rpm / vehicle.gearboxData_str.gearBoxRatios[gear], torque, vehicle);
            torque *= vehicle.rearAxleData_str.ratioFinalGear;
            double tractionForce = torque / vehicle.tireRadius;
            return tractionForce;
        }

        private static void ChangeInTorqueAfterRetarder(double rpm, int gear, VehicleData vehicle, ref double torque)
        {
            double idleTorque = 0.0;
            idleTorque = Retarder.RetarderIdleTorque(rpm, gear, vehicle);
            torque = torque - idleTorque;
        }

        private static void ChangeInTorqueAfterGearbox(double rpm, int gear, VehicleData vehicle, ref double torque)
        {
            double losses = 0.0;
            losses = GearBox.CalculateGearBoxLosses(gear, rpm, torque, vehicle);
            // Losses are subtracted at input-side torque, and only the remainder is multiplied by
            // the gear ratio.
            torque = (torque - losses) * vehicle.gearboxData_str.gearBoxRatios[gear];
        }

        public static double CalculateMaxAllowedAcceleration(double velocity, double maxAccAtZero, double maxAccAt90)
        {
            double maxAcceleration = 0.0;
            // Interpolates linearly from maxAccAtZero at velocity 0 to maxAccAt90 at velocity 25,
            // then divides by 3.6; with 3.6, 1.8 and velocity 12.5 this gives 2.7, then 0.75.
            double accelerationKmh = maxAccAtZero + ((velocity * (maxAccAt90 - maxAccAtZero)) / 25.0);
            maxAcceleration = accelerationKmh / 3.6;
            return maxAcceleration;
        }
    }
}
