using System;
using System.Collections;
using Ixrano.Scop;
using Ixrano.Scop.Component;
using Ixrano.Scop.IO;
using Ixrano.Scop.Phys;

namespace Ixrano.Scop
{
    /// <summary>
    /// Finds, for each gear, the highest engine rpm and road speed that can be held on the slope
    /// set at construction. It reports errors the same way as AccelerationTest.
    /// </summary>
    public class HillTest
    {
        private VehicleData vehicleData = null;
        private string error_message = "";
        public string Error_message
        {
            get { return error_message; }
        }
        private Ixrano.Scop.Errors.errorCodes errorCode =Ixrano.Scop.Errors.errorCodes.NoError;

        public int getErrorCode()
        {
            return (int) errorCode;
        }

        /// <summary>
        /// If something goes wrong then write to log "pathToLoggFile"
        /// </summary>
        /// <param name="vehicle"></param>
        public HillTest(InVariables vehicle, string pathToLoggFile)
        {
            try
            {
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
                Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message + "\t" + e.StackTrace);
            }
            catch (Exception e)
            {
                error_message = e.Message;
                errorCode = Ixrano.Scop.Errors.errorCodes.UnKnownError;
                Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message + "\t" + e.StackTrace);
            }
        }


        /// <summary>
        /// Create a vehicle with data values set in "vehicle". 
        /// Fails if the either the engine or gearbox settings are wrong.
        /// All units will take the default values according to SI.
        /// </summary>
        /// <param name="vehicle"></param>
        public HillTest(InVariables vehicle)
        {
            try
            {
                vehicleData = new VehicleData(vehicle);
                Ixrano.Scop.CommonPar.ParameterValue.rpmEnd = vehicle.RpmStop;
                Ixrano.Scop.CommonPar.ParameterValue.rpmStart = vehicle.RpmStart;
                Ixrano.Scop.CommonPar.ParameterValue.slopeForTests = vehicle.RoadGradientPercent;
            }
            catch (Ixrano.Scop.Errors.ComponentNotFoundException e)
            {
                error_message = e.Message;
                errorCode = e.errorCode;
                Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message + "\t" + e.StackTrace);
            }
            catch (Exception e)
            {
                error_message = e.Message;
                errorCode = Ixrano.Scop.Errors.errorCodes.UnKnownError;
                Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message + "\t" + e.StackTrace);
            }

        }

        /// <summary>
        /// Gets the names  of each gear.
        /// The names are strings eg "1" or "gear1"...
        /// </summary>
        /// <returns>A string of names. First gear has the lowest index [0]</returns>
        public string[] GetGearNames()
        {
            string[] names = new string[0];
            // This checks vehicleData instead of errorCode, so after a failed construction it
            // returns an empty array rather than throwing.
            if (vehicleData != null)
            {
                try
                {
                    names = vehicleData.gearboxData_str.gearNames;
                }
                catch (Ixrano.Scop.Errors.ComponentNotFoundException e)
                {
                    error_message = e.Message;
                    errorCode = e.errorCode;
                    Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message + "\t" + e.StackTrace);
                }
                catch (Exception e)
                {
                    error_message = e.Message;
                    // This path keeps errorCode at noError even though an exception was logged.
                    errorCode = Ixrano.Scop.Errors.errorCodes.NoError;
                    Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message + "\t" + e.StackTrace);
                }
            }
            return names;
        }

        /// <summary>
        /// Simulates the highest rpm that can be held in each gear on the test slope.
        /// The resistive forces are calculated with speed = 0 and amcceleration =0 kmh/h.
        /// </summary>
        /// <param name="minRpm">Minimum com revs in rpm</param>
        /// <param name="maxRpm">Max com revs in rpm</param>
        /// <returns>[3][x] int numbers of gears, rpm, velocity at given slope at. 
        /// Sorted byy gears from 1nd gear and returned as well.</returns>
        public double[][] Simulation(double minRpm, double maxRpm)
        {
            // On success, [0] = gears, [1] = rpm and [2] = speed in km/h, holding only the gears
            // whose rpm lies strictly between minRpm and maxRpm, in order from first gear up.
            double[][] returnVec = new double[3][];
            double rpm;
            try
            {
                if (errorCode == Ixrano.Scop.Errors.errorCodes.NoError)
                {
                    ArrayList Gears_al = new ArrayList();
                    ArrayList ComRev_al = new ArrayList();
                    ArrayList Velocity_al = new ArrayList();
                    for (int gear = 1; gear <= vehicleData.gearboxData_str.numberOfGears; gear++)
                    {
                        rpm = Engine.MaxEngineRowsAtCurrentGear(gear, Ixrano.Scop.CommonPar.ParameterValue.slopeForTests, vehicleData);
                        if (rpm > minRpm & rpm < maxRpm)
                        {
                            Gears_al.Add(Convert.ToDouble(gear));
                            ComRev_al.Add(rpm);
                            // CalculateVelocity gives m/s, and multiplying by 3.6 converts to
                            // km/h. For example, 25 m/s becomes 90 km/h.
                            Velocity_al.Add(Enviroment.CalculateVelocity(rpm, gear, vehicleData) * 3.6);
                        }
                    }
                    // When no gear passes the filter, an empty outer array is returned instead of
                    // three null rows.
                    if (Gears_al.Count > 0)
                    {
                        returnVec[0] = (double[])Gears_al.ToArray(Gears_al[0].GetType());
                        returnVec[2] = (double[])Velocity_al.ToArray(Velocity_al[0].GetType());
                        returnVec[1] = (double[])ComRev_al.ToArray(ComRev_al[0].GetType());
                    }
                    else
                    {
                        returnVec = new double[0][];
                    }
                }
                else
                {
                    returnVec = new double[0][];
                }
            }
            catch (Ixrano.Scop.Errors.ComponentNotFoundException e)
            {
                // This catch returns an empty outer array, like the other error paths.
                returnVec = new double[0][];
                error_message = e.Message;
                errorCode = e.errorCode;
                Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message + "\t" + e.StackTrace);
            }
            catch (Exception e)
            {
                returnVec = new double[0][];
                error_message = e.Message;
                errorCode = Ixrano.Scop.Errors.errorCodes.UnKnownError;
                Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message + "\t" + e.StackTrace);
            }
            return returnVec;
        }

        /// <summary>
        /// Simulates the highest rpm that can be held in each gear on the test slope.
        /// The resistive forces are calculated with speed = 0 and amcceleration =0 kmh/h.
        /// </summary>
        /// <returns>[3][number of gears] int numbers of gears, rpm, velocity at given slope at. 
        /// Sorted byy gears from 1nd gear and returned as well.</returns>
        public double[][] Simulation()
        {
            double[][] returnVec = new double[0][];
            try
            {
                if (errorCode == Ixrano.Scop.Errors.errorCodes.NoError)
                {
                    returnVec = new double[3][];
                    // All gears are returned with no filtering. Gear n is stored at index n-1.
                    returnVec[0] = new double[vehicleData.gearboxData_str.numberOfGears]; //gear
                    returnVec[1] = new double[vehicleData.gearboxData_str.numberOfGears]; //Rpm
                    returnVec[2] = new double[vehicleData.gearboxData_str.numberOfGears]; //Velocity

                    double rpm, slope = Ixrano.Scop.CommonPar.ParameterValue.slopeForTests;
                    for (int gear = 1; gear <= vehicleData.gearboxData_str.numberOfGears; gear++)
                    {
                        rpm = Engine.MaxEngineRowsAtCurrentGear(gear, slope, vehicleData);
                        returnVec[0][gear-1] = gear;
                        returnVec[1][gear-1] = rpm;
                        returnVec[2][gear-1] = Enviroment.CalculateVelocity(rpm, gear, vehicleData) * 3.6;
                    }
                }
                else
                {
                    returnVec = new double[0][];
                }
            }
            catch (Ixrano.Scop.Errors.ComponentNotFoundException e)
            {
                error_message = e.Message;
                errorCode = e.errorCode;
                Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message + "\t" + e.StackTrace);
                returnVec = new double[0][];
            }
            catch (Exception e)
            {
                returnVec = new double[0][];
                error_message = e.Message;
                errorCode = Ixrano.Scop.Errors.errorCodes.UnKnownError;
                Ixrano.Scop.Errors.ErrorLoggHandler.WriteToLogg(e.Message + "\t" + e.StackTrace);
            }
            return returnVec;
        }


        
    }
}
