/*
 * Gives the retarder's idle drag torque and its available braking torque at a given engine speed
 * and gear. A secondary retarder is evaluated at engine speed divided by the gear ratio, a primary
 * one at engine speed; braking torque is capped by rated retarder power and by cooling capacity.
 */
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
            double idleTorque;
            double retarderRpm;
            if (!vehicle.gearboxData_str.retarderData_str.primaryRetarder)
            {
                retarderRpm = rpm / vehicle.gearboxData_str.gearBoxRatios[gear];
            }
            else
            {
                retarderRpm = rpm;
            }
            idleTorque = Ipol.OneDimension(vehicle.gearboxData_str.retarderData_str.retarderIdleRpmTorque[1], vehicle.gearboxData_str.retarderData_str.retarderIdleRpmTorque[0], retarderRpm, true);
            return idleTorque;
        }

        public static double TorqueFromRetarder(double rpm, int gear, VehicleData vehicle, double exhaustOrEngineBrake)
        {
            double brakeTorque = 0.0;
            // Without a retarder the method returns zero braking torque.
            if (vehicle.gearboxData_str.retarder)
            {
                double[] xArray = vehicle.gearboxData_str.retarderData_str.retarderBrakeTorque[0];
                double[] yArray = vehicle.gearboxData_str.retarderData_str.retarderBrakeTorque[1];
                if (!vehicle.gearboxData_str.retarderData_str.primaryRetarder)
                {
                    rpm /= vehicle.gearboxData_str.gearBoxRatios[gear];
                }
                brakeTorque = Ipol.OneDimension(yArray, xArray, rpm, true);
                // Power in kW times 1000 divided by angular speed gives the torque limit; 500 kW
                // at 150 rad/s allows about 3333.
                double powerLimitTorque = ((vehicle.gearboxData_str.retarderData_str.maxRetarderPower * 1000.0) / ConvertUnit.RpmToRadSec(rpm));
                brakeTorque = Math.Min(powerLimitTorque, brakeTorque);
                // The cooling limit uses radiator power the same way, then takes off half of the
                // exhaustOrEngineBrake value.
                double coolingLimitTorque = (((vehicle.maxRadiatorPower * 1000.0) / ConvertUnit.RpmToRadSec(rpm)) - (exhaustOrEngineBrake * 0.5));
                brakeTorque = Math.Min(coolingLimitTorque, brakeTorque);
            }
            return brakeTorque;
        }
    }
}
