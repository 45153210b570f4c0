namespace Ixrano.Scop.Component
{
    using Ixrano.Scop.IO;
    using Ixrano.Scop.Phys;
    using Ixrano.Scop.ScopMath;
    using System;

    public class Retarder
    {
        public static double RetarderIdleTorque(double rpm, int gear, VehicleData vehicle)
        {
            double num2;
            double num4;
            // A secondary retarder sits after the gearbox, so its speed is engine rpm divided by
            // the gear ratio.
            if (!vehicle.gearboxData_str.retarderData_str.primaryRetarder)
            {
                num4 = rpm / vehicle.gearboxData_str.gearBoxRatios[gear];
            }
            else
            {
                num4 = rpm;
            }
            // Row 0 holds rpm and row 1 holds torque; the lookup is clamped at the table ends.
            num2 = Ipol.OneDimension(vehicle.gearboxData_str.retarderData_str.retarderIdleRpmTorque[1], vehicle.gearboxData_str.retarderData_str.retarderIdleRpmTorque[0], num4, true);
            return num2;
        }

        /// <summary>
        /// Returns 0 when no retarder is fitted; otherwise the smallest of table torque, the power
        /// limit and the cooling limit.
        /// </summary>
        public static double TorqueFromRetarder(double rpm, int gear, VehicleData vehicle, double exhaustOrEngineBrake)
        {
            double num = 0.0;
            if (vehicle.gearboxData_str.retarder)
            {
                double[] xArray = vehicle.gearboxData_str.retarderData_str.retarderBrakeTorque[0];
                double[] yArray = vehicle.gearboxData_str.retarderData_str.retarderBrakeTorque[1];
                if (!vehicle.gearboxData_str.retarderData_str.primaryRetarder)
                {
                    rpm /= vehicle.gearboxData_str.gearBoxRatios[gear];
                }
                num = Ipol.OneDimension(yArray, xArray, rpm, true);
                // Power limit as torque: kW times 1000 divided by rad/s.
                double num2 = ((vehicle.gearboxData_str.retarderData_str.maxRetarderPower * 1000.0) / ConvertUnit.RpmToRadSec(rpm));
                num = Math.Min(num2, num);
                // Half of the exhaust or engine brake torque is subtracted from the
                // radiator-limited torque.
                double num3 = (((vehicle.maxRadiatorPower * 1000.0) / ConvertUnit.RpmToRadSec(rpm)) - (exhaustOrEngineBrake * 0.5));
                num = Math.Min(num3, num);
            }
            return num;
        }
    }
}
