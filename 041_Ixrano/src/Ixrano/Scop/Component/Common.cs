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
            double num;
            // Engine torque needed at 1000 rpm to overcome resistanceForce in this gear.
            double num2 = Engine.CalculateEngineTorque(resistanceForce, 1000.0, gear, vehicle);
            double num3 = Ipol.OneDimension(vehicle.engineData_str.rpmTorque[0], vehicle.engineData_str.rpmTorque[1], num2, true);
            // The result is never below idle speed.
            num3 = Math.Max(num3, vehicle.engineData_str.idleEngineSpeed);
            num = Enviroment.CalculateVelocity(num3, gear, vehicle);
            return num;
        }

        public static double[] CalculateVelocity(double velocity, double slope, VehicleData vehicle)
        {
            double num = 0.0;
            double num2 = 0.0;
            double num3;
            double num4;
            int num6;
            // Returns velocity in element 0 and gear in element 1; only velocity is adjusted
            // below.
            double[] numArray = GearBox.gearRecommendation(velocity, slope, vehicle);
            velocity = numArray[0];
            num6 = (int) numArray[1];
            // Searches at most allowedSwung km/h above the start, in steps of one tenth of that
            // swing expressed in m/s.
            double num7 = velocity + (vehicle.allowedSwung / 3.6);
            double num8 = vehicle.allowedSwung / 36.0;
            // A minimum step of 0.01 keeps the loop finite when allowedSwung is zero.
            num8 = Math.Max(num8, 0.01);
            double num9 = -1.0;
            while ((num9 <= 0.0) && (velocity <= num7))
            {
                velocity += num8;
                num = Enviroment.CalculateDrivingResistance(velocity, slope, vehicle).Total;
                num3 = Engine.CalculateEngineSpeed(velocity, num6, vehicle);
                num2 = Ipol.OneDimension(vehicle.engineData_str.rpmBrake[2], vehicle.engineData_str.rpmBrake[0], num3, true);
                num4 = CalculateTractionForce(num2, num3, num6, vehicle);
                // The search stops once engine braking traction force no longer outweighs driving
                // resistance.
                num9 = num + num4;
            }
            // Steps back to the last speed before the stop condition.
            velocity -= num8;
            numArray[0] = velocity;
            return numArray;
        }

        public static double CalculateMaxSpeedAtMaxPower(VehicleData vehicle)
        {
            double num = Enviroment.CalculateVelocity(vehicle.engineData_str.maxPowerRpm, vehicle.gearboxData_str.numberOfGears, vehicle);
            return num;
        }

        public static double CalculateTractionForce(double torque, double rpm, int gear, VehicleData vehicle)
        {
            if (vehicle.gearboxData_str.retarder)
            {
                // A primary retarder acts before the gearbox, so its idle drag is taken off first;
                // otherwise it comes after the gearbox.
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
            // The axle sees propeller speed, which is engine rpm divided by the gear ratio.
            torque -= Rearaxel.calcRearAxleLosses(rpm / vehicle.gearboxData_str.gearBoxRatios[gear], torque, vehicle);
            torque *= vehicle.rearAxleData_str.ratioFinalGear;
            double num = torque / vehicle.tireRadius;
            return num;
        }

        private static void ChangeInTorqueAfterRetarder(double rpm, int gear, VehicleData vehicle, ref double torque)
        {
            double num = 0.0;
            num = Retarder.RetarderIdleTorque(rpm, gear, vehicle);
            torque = torque - num;
        }

        private static void ChangeInTorqueAfterGearbox(double rpm, int gear, VehicleData vehicle, ref double torque)
        {
            double num = 0.0;
            num = GearBox.CalculateGearBoxLosses(gear, rpm, torque, vehicle);
            torque = (torque - num) * vehicle.gearboxData_str.gearBoxRatios[gear];
        }

        public static double CalculateMaxAllowedAcceleration(double velocity, double maxAccAtZero, double maxAccAt90)
        {
            double num = 0.0;
            // Linear from maxAccAtZero at 0 to maxAccAt90 at 25 m/s (90 km/h); e.g. 2 and 1 at
            // 12.5 m/s give 1.5, then divided by 3.6.
            double num2 = maxAccAtZero + ((velocity * (maxAccAt90 - maxAccAtZero)) / 25.0);
            num = num2 / 3.6;
            return num;
        }
    }
}
