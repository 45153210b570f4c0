using System;
using System.Collections;
using Ixrano.Scop;
using Ixrano.Scop.Component;
using Ixrano.Scop.IO;
using Ixrano.Scop.Errors;

namespace Ixrano.Scop
{
    /// <summary>
    /// Runs the per-gear acceleration calculation. A failure during construction is stored in
    /// errorCode and error_message rather than thrown, and later calls return empty results while
    /// errorCode is not noError.
    /// </summary>
    public class AccelerationTest
    {
        private VehicleData vehicleData = null;
        private string error_message = "";
        public string Error_message
        {
            get { return error_message; }
        }
        private Ixrano.Scop.Errors.errorCodes errorCode = Ixrano.Scop.Errors.errorCodes.NoError;

        /// <summary>
        /// Gives the error code back if something failed in the initialization code.
        /// </summary>
        /// <returns></returns>
        public int getErrorCode() {
            return (int) errorCode;
        }


        /// <summary>
        /// Create a vehicle with data values set in "vehicle". 
        /// All units will take the default values according to SI.
        /// </summary>
        /// <param name="vehicle"></param>
        public AccelerationTest(InVariables vehicle)
        {
            try
            {
                vehicleData = new VehicleData(vehicle);
                // The rpm range and the slope are written to shared static parameters, so the last
                // test object constructed sets the values that every AccelerationTest and HillTest
                // reads.
                Ixrano.Scop.CommonPar.ParameterValue.rpmEnd = vehicle.RpmStop;
                Ixrano.Scop.CommonPar.ParameterValue.rpmStart = vehicle.RpmStart;
                Ixrano.Scop.CommonPar.ParameterValue.slopeForTests = vehicle.RoadGradientPercent;
            }
            catch (Ixrano.Scop.Errors.ComponentNotFoundException e)
            {
                // A ComponentNotFoundException brings its own error code, and any other exception
                // is reported as unknownError.
                error_message = e.Message;
                errorCode = e.errorCode;
            }
            catch (Exception e)
            {
                error_message = e.Message;
                errorCode = Ixrano.Scop.Errors.errorCodes.UnKnownError;
            }

        }

        /// <summary>
        /// Create a vehicle with data values set in "vehicle". 
        /// All units will take the default values according to SI.
        /// If something goes wrong then write to log "pathToLoggFile"
        /// </summary>
        /// <param name="vehicle"></param>
        public AccelerationTest(InVariables vehicle, string pathToLoggFile)
        {
            try
            {
                // The log path is set before VehicleData is built so that a failure inside that
                // constructor is written to this file.
                Ixrano.Scop.CommonPar.ParameterValue.PATH_TO_ERROR_LOGG = pathToLoggFile;
                vehicleData = new VehicleData(vehicle);
                Ixrano.Scop.CommonPar.ParameterValue.rpmEnd = vehicle.RpmStop;
                Ixrano.Scop.CommonPar.ParameterValue.rpmStart = vehicle.RpmStart;
                Ixrano.Scop.CommonPar.ParameterValue.slopeForTests = vehicle.RoadGradientPercent;
            }
            catch (Ixrano.Scop.Errors.ComponentNotFoundException e)
            {
                error_message = e.Message;
                errorCode = e.errorCode;
                Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message);
            }
            catch (Exception e)
            {
                error_message = e.Message;
                Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message);
                errorCode = Ixrano.Scop.Errors.errorCodes.UnKnownError;
            }
        }


        /// <summary>
        /// Gets the names  of each gear.
        /// The names are strings eg "1" or "gear1"...
        /// </summary>
        /// <returns>A string of names. First gear has the lowest index [0]</returns>
        public string[] GetGearNames()
        {
            // With an error already recorded, an empty array is returned rather than null.
            string[] names = new string[0];
            
            if (errorCode == Ixrano.Scop.Errors.errorCodes.NoError)
            {
                try {
                    names = vehicleData.gearboxData_str.gearNames;
                }
                catch (Ixrano.Scop.Errors.ComponentNotFoundException e)
                {
                    error_message = e.Message;
                    errorCode = e.errorCode;
                }
            }
            return names;
        }

        /// <summary>
        /// Simulates the acceleration. 
        /// The resistive forces are calculated with speed = 0 and amcceleration =0 kmh/h.
        /// This makes the rolling resistance lower.
        /// </summary>
        /// <param name="lowAccTime">The minimum acceleration time</param>
        /// <param name="highAccTime">The maximum acceleration time</param>
        /// <returns>[2][x] Gears, acceleration time for the gears within the given limits (gear, acceleration).</returns>
        public double[][] Simulation(double lowAccTime, double highAccTime)
        {
            // On success this becomes [0] = gear numbers and [1] = times, holding only the gears
            // whose time lies strictly between the two limits, in order from the highest gear
            // down. With an error it is an empty outer array.
            double[][] returnVector = new double[2][];
            double accTime = 0;
            try
            {
                if (errorCode == Ixrano.Scop.Errors.errorCodes.NoError)
                {
                    int gear;
                    // These sized arrays are replaced by the filtered lists below, so their length
                    // has no effect on the result.
                    returnVector[0] = new double[vehicleData.gearboxData_str.numberOfGears + 1];
                    returnVector[1] = new double[vehicleData.gearboxData_str.numberOfGears + 1];
                    ArrayList Gears_al = new ArrayList();
                    ArrayList Acceleration_al = new ArrayList();
                    for (gear = vehicleData.gearboxData_str.numberOfGears; gear > 0; gear--)
                    {
                        accTime = AccelerationSim(gear);
                        // Both bounds are exclusive. A gear that failed in AccelerationSim returns
                        // -1, so it drops out whenever lowAccTime is -1 or higher.
                        if (accTime > lowAccTime & accTime < highAccTime){
                            Gears_al.Add(Convert.ToDouble(gear));
                            Acceleration_al.Add(accTime);
                        }

                    }
                    // accTime is a double, so its runtime type gives the element type the cast to
                    // double[] needs. An empty list gives zero-length arrays, never null.
                    returnVector[0] = (double[]) Gears_al.ToArray(accTime.GetType());
                    returnVector[1] = (double[]) Acceleration_al.ToArray(accTime.GetType());
                }
                else
                {
                    returnVector = new double[0][];
                }
            }
            catch (Ixrano.Scop.Errors.ComponentNotFoundException e)
            {
                returnVector = new double[0][];
                error_message = e.Message;
                errorCode = e.errorCode;
                Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message + "\t" + e.StackTrace);
            }
            catch (Exception e)
            {
                returnVector = new double[0][];
                error_message = e.Message;
                Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message + "\t" + e.StackTrace);
                errorCode = Ixrano.Scop.Errors.errorCodes.UnKnownError;
            }

            return returnVector;
        }

        /// <summary>
        /// Simulates the acceleration. 
        /// The resistive forces are calculated with speed = 0 and amcceleration =0 kmh/h.
        /// This makes the rolling resistance lower
        /// </summary>
        /// <returns>[2][Number of gears + 1] Gears, acceleration time for each gear (gear, acceleration).</returns>
        public double[][] Simulation()
        {
            // The arrays are indexed by gear number, so index 0 is never written and stays 0 in
            // both rows.
            double[][] returnVector = new double[0][];
            try
            {
                if (errorCode == Ixrano.Scop.Errors.errorCodes.NoError)
                {
                    int gear;
                    returnVector = new double[2][];
                    returnVector[0] = new double[vehicleData.gearboxData_str.numberOfGears + 1];
                    returnVector[1] = new double[vehicleData.gearboxData_str.numberOfGears + 1];
                    for (gear = vehicleData.gearboxData_str.numberOfGears; gear > 0; gear--)
                    {
                        returnVector[0][gear] = gear;
                        returnVector[1][gear] = AccelerationSim(gear);
                    }
                }
                else
                {
                    returnVector = new double[0][];
                }
            }
            catch (Ixrano.Scop.Errors.ComponentNotFoundException e)
            {
                returnVector = new double[0][];
                error_message = e.Message;
                errorCode = e.errorCode;
                Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message + "\t" + e.StackTrace);
            }
            catch(Exception e)
            {
                returnVector = new double[0][];
                error_message = e.Message;
                Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message + "\t" + e.StackTrace);
                errorCode = Ixrano.Scop.Errors.errorCodes.UnKnownError;
            }

            return returnVector;
        }

        /// <summary>
        /// Sums, in rpm steps of ACC_TEST_SIMSTEP, the time to climb from rpmStart to rpmEnd in
        /// this gear. Returns -1 if the drive force drops below zero at any step. If rpmStart is
        /// above rpmEnd, the loop does not run and the result is 0.
        /// </summary>
        private double AccelerationSim(int gear)
        {
            double forceHill;
            double momentOfMomentum;
            double pvr = 1;
            double velocity0;
            double offSet;
            double totAcceleration = 0;
            double ticks = 0;
            double tmpVel;

            double rpmEnd = Ixrano.Scop.CommonPar.ParameterValue.rpmEnd;
            double rpmStart = Ixrano.Scop.CommonPar.ParameterValue.rpmStart;
            double rpm = rpmStart;

            const int ACC_TEST_SIMSTEP = 10;

            // Starts one step below rpmStart, so the first interval runs from rpmStart - 10 to
            // rpmStart and already covers a full step.
            velocity0 = Ixrano.Scop.Phys.Enviroment.CalculateVelocity(rpm - ACC_TEST_SIMSTEP, gear, vehicleData);
            tmpVel = velocity0;

            for (rpm = rpmStart; rpm <= rpmEnd; rpm += ACC_TEST_SIMSTEP)
            {
                // On the first pass tmpVel already holds the velocity one step below, so it is
                // only carried forward on later passes.
                if (rpm != rpmStart)
                    tmpVel = velocity0;

                velocity0 = Ixrano.Scop.Phys.Enviroment.CalculateVelocity(rpm, gear, vehicleData);

                // pvr is the time spent on the previous step. It starts at 1 so that the first
                // acceleration estimate has a divisor.
                offSet = Ixrano.Scop.Phys.Enviroment.Accelration(tmpVel, velocity0, pvr); //The acceleration when going from tmpVel to velocity0

                momentOfMomentum = Wheel.wheelMomentOfMomentum(vehicleData, offSet);

                //Kraften för den aktuella hastigheten samt kompensation för förlorad hastighet då mått.
                forceHill = Ixrano.Scop.Phys.Enviroment.ForceEquation(gear, rpm, 0, vehicleData) - 
                             (momentOfMomentum) / vehicleData.tireRadius;

                if (forceHill < 0)
                {
                    totAcceleration = -1; //Error in calculations;
                    break;
                }

                // Time for this step from t = dv * m / F. For example, dv = 0.2 m/s, mass 20000 kg
                // and F = 8000 N give 0.5 s.
                pvr = (velocity0 - tmpVel) * vehicleData.totalMassKgs / forceHill;
                totAcceleration += pvr;
            }
            ticks = totAcceleration;
            return ticks;
        }
    }
}
