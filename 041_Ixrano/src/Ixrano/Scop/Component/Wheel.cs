/*
 * Computes wheel inertia torque and rolling resistance from mass, road coefficients and tire
 * radius.
 */
namespace Ixrano.Scop.Component
{
    using Ixrano.Scop.IO;
    using System;

    public class Wheel
    {
        public static double wheelMomentOfMomentum(VehicleData vehicle, double acc)
        {
            double angularAcceleration;
            // A fixed inertia of 20 per wheel is used regardless of the vehicle data.
            double wheelInertia = 20.0;
            angularAcceleration = acc / vehicle.tireRadius;
            double momentOfMomentum = (wheelInertia * vehicle.numberOfWheels) * angularAcceleration;
            return momentOfMomentum;
        }

        public static double CalculateRollingResistance(double velocity, VehicleData vehicle)
        {
            // Mass is converted to tonnes; with 40000 kg, cr1 5, cr2 0.01 and velocity 20 this is
            // 40 times 5.72, or 228.8.
            return ((vehicle.totalMassKgs / 1000.0) * (vehicle.roadData_str.cr1 + ((vehicle.roadData_str.cr2 * velocity) * 3.6)));
        }

        public static double CalculateRollingResistance(double velocity, double slope, VehicleData vehicle)
        {
            // The cosine factor reduces resistance on a slope, so slope is an angle in radians.
            return (((vehicle.totalMassKgs / 1000.0) * (vehicle.roadData_str.cr1 + ((vehicle.roadData_str.cr2 * velocity) * 3.6))) * Math.Cos(slope));
        }
    }
}
