/*
 * Builds the vehicle, engine, driveline, road and fuel data a simulation needs by calling SQL
 * Server stored procedures over one caller-supplied SqlConnection, and also loads warning texts
 * and the lists a user can choose from. GetVehicle is the main path. It first decodes the option
 * string in InVariables.SMOFSCodes through ExtractDataFromSMOFSCode, then calls the private Get
 * lookups for gearbox, rear axle, engine, converter, road and topography, and finally fills fuel,
 * AdBlue and derived values. The lookups share the connection: they open it when it is not open,
 * are called with their close flag false so later lookups find it still open, and close each
 * reader once it has been read. Some lookups swallow errors and return default data, while others
 * wrap or rethrow them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Collections;

using Ixrano.Scop.Errors;

namespace Ixrano.Scop.IO
{
    /// <summary>
    /// Holds no state of its own; every method works only through its parameters and the connection
    /// passed in.
    /// </summary>
    public class SQLdataHandler
    {
        #region GetVehicle()

        /// <summary>
        /// Returns a populated VehicleData for one vehicle. The connection may be closed on entry;
        /// the lookups open it, and this method does not close it because every lookup is called
        /// with its close flag false. ComponentNotFoundException from the rear axle or road lookup,
        /// and the wrapped exceptions from the engine, gearbox, fuel and topography lookups, are
        /// not caught here.
        /// </summary>
        public VehicleData GetVehicle(InVariables inVar, SqlConnection conn)
        {
            // fuelConsRed stays 1 for vehicles without front-wheel drive, so the final gear ratio
            // below is then unchanged.
            double fuelConsRed = 1;
            // When an option string is present it overwrites the component codes, flags and mass
            // in inVar, so it must run before any lookup below reads those fields. An empty string
            // keeps the caller's values.
            if (inVar.SMOFSCodes.Length > 0)
            {
                inVar = ExtractDataFromSMOFSCode(inVar, conn);
            }

            VehicleData vehicleData = new VehicleData();

            //Get product data
            vehicleData.gearboxData_str = GetGearBox(conn, inVar.GearBoxType, false, inVar.retarderType);
            // Throws ComponentNotFoundException when no row matches the pair of axle code and
            // ratio code, and that exception reaches the caller of GetVehicle.
            vehicleData.rearAxleData_str = GetRearAxleData(conn, inVar.RearAxle, inVar.RatioFinalGear, false);
            // The factor applies only with front-wheel drive, and its value depends on whether the
            // transfer box is in its low ratio.
            if (inVar.FrontWheelDrive)
            {
                if (inVar.TransferboxRatioLow)
                    fuelConsRed = 1.54; // TFD 2011 550 Mindre bränsleåtgång vid lågväxlat jämfört med högväxlat per bilmil
                else
                    fuelConsRed = 0.89; // TFD 2011 1622 Mindre bränsleåtgång vid lågväxlat jämfört med högväxlat per bilmil
            }
            // Scales the looked-up final gear ratio by the factor chosen above. For example, a
            // ratio of 3.0 becomes 3.0 × 1.54 = 4.62 with the low transfer box and 3.0 × 0.89 =
            // 2.67 with the high one.
            vehicleData.rearAxleData_str.ratioFinalGear = vehicleData.rearAxleData_str.ratioFinalGear * fuelConsRed;
            // Engine data carries the fuel maps and the TypeOfFuel used below to pick fuel
            // defaults, so it must be loaded before the fuel block.
            vehicleData.engineData_str = GetEngine(conn, inVar.EngineType, false);
            // The gearbox code is the key. A gearbox without converter rows yields empty arrays
            // rather than an error.
            vehicleData.converterData_str = GetConverterData(inVar.GearBoxType, conn, false);
            vehicleData.roadData_str = GetRoadData(conn, inVar.RoadType, false);
            // StopFrequencyId and RoadName must convert to integers, otherwise Convert.ToInt32
            // throws before the lookup runs. Direction is always passed as 1.
            vehicleData.topography_str = GetTopographyData(conn, Convert.ToInt32(inVar.StopFrequencyId), inVar.NumberOfStops, Convert.ToInt32(inVar.RoadName), 1, false);

            //Init Data
            vehicleData.tireRadius = inVar.TireRadius;
            vehicleData.airResistanceCoeff = inVar.AirResistanceCoeff;
            // Masses in InVariables are held in tonnes, as the option decoder's default of 40 and
            // its 3-tonne floor show, and both are stored here ×1000. For example, a TotalMass of
            // 40 gives totalMassKgs 40000.
            vehicleData.driveAxleLoad = inVar.DriveAxleWeigth * 1000;
            vehicleData.frontalArea = inVar.FrontalArea;
            vehicleData.numberOfWheels = inVar.NumberOfWheels;
            vehicleData.powerTakeOff = inVar.PowerTakeOff;
            vehicleData.totalMassKgs = inVar.TotalMass * 1000;
            vehicleData.TruckOrBus = inVar.TruckOrBus;
            vehicleData.Opticruise = inVar.Opticruise;
            // Derived from the ambient temperature plus a fixed offset. For example, an ambient of
            // 20 gives 523.15.
            vehicleData.engineData_str.KatTempForChoosingEngineMode = inVar.AmbientTemp + 503.15; //Temperature at which we say that the engine is cold.

            //Get fuelproperties
            try
            {
                // Fills group, certification density and energy content from the database for the
                // FuelTypeSpecific of inVar.Fuel. Any failure is ignored and vehicleData.Fuel
                // keeps its previous value, so the block below may then have to supply defaults.
                vehicleData.Fuel = GetFuelData(inVar.Fuel, conn, false);
            }
            catch
            {
                
            }
            try
            {
                // A density below 0.00001 counts as not set, and defaults are chosen by the
                // engine's fuel type. Gas and both ethanol variants get their own certification
                // constants, and any other type falls back to diesel. In every branch the working
                // density and sulphur content come from inVar, and CO2Reduction is 0.
                if (vehicleData.Fuel.Density < 0.00001)
                {
                    if (vehicleData.engineData_str.TypeOfFuel == TypeOfFuel.Gas)
                    {
                        vehicleData.Fuel.CO2Reduction = 0;
                        vehicleData.Fuel.densityForSpecificFuelType = CommonPar.ParameterValue.densityCertGas;
                        vehicleData.Fuel.Density = inVar.FuelDensity;
                        vehicleData.Fuel.energyContentForSpecificFuelType = CommonPar.ParameterValue.energyContentCertGas;
                        vehicleData.Fuel.FuelGroup = (int)fuelGroupEnum.Gas;
                        vehicleData.Fuel.FuelTypeSpecific = (int)fuelTypeSpecific.GasFossile;
                        vehicleData.Fuel.SulphurContent = inVar.SulphurConcentration;
                        vehicleData.Fuel.RealityCorrectionFactor = 1;
                    }
                    else if (vehicleData.engineData_str.TypeOfFuel == TypeOfFuel.Ethanol || vehicleData.engineData_str.TypeOfFuel == TypeOfFuel.EthanolWithUrea)
                    {
                        vehicleData.Fuel.CO2Reduction = 0;
                        vehicleData.Fuel.densityForSpecificFuelType = CommonPar.ParameterValue.densityCertEthanol;
                        vehicleData.Fuel.Density = inVar.FuelDensity;
                        vehicleData.Fuel.energyContentForSpecificFuelType = CommonPar.ParameterValue.energyContentCertEthanol;
                        vehicleData.Fuel.FuelGroup = (int)fuelGroupEnum.Ethanol;
                        vehicleData.Fuel.FuelTypeSpecific = (int)fuelTypeSpecific.EthanolED95;
                        vehicleData.Fuel.SulphurContent = inVar.SulphurConcentration;
                        vehicleData.Fuel.RealityCorrectionFactor = 1;
                    }
                    else
                    {
                        vehicleData.Fuel.CO2Reduction = 0;
                        vehicleData.Fuel.densityForSpecificFuelType = CommonPar.ParameterValue.densityCertDiesel;
                        vehicleData.Fuel.Density = inVar.FuelDensity;
                        vehicleData.Fuel.energyContentForSpecificFuelType = CommonPar.ParameterValue.energyContentCertDiesel;
                        vehicleData.Fuel.FuelGroup = (int)fuelGroupEnum.Diesel;
                        vehicleData.Fuel.FuelTypeSpecific = (int)fuelTypeSpecific.DieselEuropean;
                        vehicleData.Fuel.SulphurContent = inVar.SulphurConcentration;
                        vehicleData.Fuel.RealityCorrectionFactor = 1;
                    }
                }

            }
            catch
            {
                // Runs when anything in the default block throws. It sets the diesel group and
                // type, uses inVar.FuelDensity for both densities, and uses a fixed energy content
                // of 43.
                vehicleData.Fuel.CO2Reduction = 0;
                vehicleData.Fuel.densityForSpecificFuelType = inVar.FuelDensity;
                vehicleData.Fuel.Density = inVar.FuelDensity;
                vehicleData.Fuel.energyContentForSpecificFuelType = 43;
                vehicleData.Fuel.FuelGroup = (int)fuelGroupEnum.Diesel;
                vehicleData.Fuel.FuelTypeSpecific = (int)fuelTypeSpecific.DieselEuropean;
                vehicleData.Fuel.SulphurContent = inVar.SulphurConcentration;
                vehicleData.Fuel.RealityCorrectionFactor = 1;
            }

            //Get Adblue properties
            vehicleData.AdBlue.CO2Reduction = 0;
            // AdBlue values come only from certification constants, never from the database or
            // from inVar.
            vehicleData.AdBlue.Density = CommonPar.ParameterValue.densityCertAdBlue;
            vehicleData.AdBlue.densityForSpecificFuelType = CommonPar.ParameterValue.densityCertAdBlue;  //Still needed for tank size calculation in the repport
            vehicleData.AdBlue.energyContentForSpecificFuelType = CommonPar.ParameterValue.noxAbsorbtionCertAdBlue;  //Still needed for tank size calculation in the repport
            vehicleData.AdBlue.FuelGroup = (int)fuelGroupEnum.AdBlue;
            vehicleData.AdBlue.FuelTypeSpecific = (int)fuelTypeSpecific.AdBlue;
            vehicleData.AdBlue.SulphurContent = 0;
            vehicleData.AdBlue.RealityCorrectionFactor = 1;

            //Calculate Fuel Density Coefficient, uses the torque and fuel mass coefficients   
            vehicleData.fuelDensityTorqueCoeff = Component.Engine.CalculateFuelDensityCoeffMD17(vehicleData.Fuel, inVar.AmbientTemp, vehicleData.engineData_str); //TM2010


            //Calculate Airdensity
            vehicleData.airDensity = Phys.Enviroment.CalculateAirDensity(inVar.AmbientTemp, vehicleData);

            //Init Data from VehicleMenu
            vehicleData.frontWheelDrive = inVar.FrontWheelDrive;
            // Exhaust brake, Opticruise and front-wheel drive are taken from inVar, so they
            // reflect the option decoder's values when an option string was given.
            vehicleData.engineData_str.hasExhaustBrake = inVar.ExhaustBrake;
            vehicleData.accelerationLimiter = inVar.AccelerationLimiter;
            // A negative AllowedSwung means no value was given, and the default 70/36 ≈ 1.944 is
            // used instead. Zero is kept as a valid value.
            if (inVar.AllowedSwung >= 0)
            {
                vehicleData.allowedSwung = inVar.AllowedSwung;
            }
            else
            {
                vehicleData.allowedSwung = (70.0 / 36.0);
            }
            vehicleData.maxRadiatorPower = 330000; //330 kW was the max cooling power that was tested in the coolingtest 19/5 2011

            return vehicleData;
        }

        public double GetActualGTWFromFPC(string actualGTWFPC, SqlConnection conn)
        {
            if (conn.State == ConnectionState.Closed)
                conn.Open();

            SqlCommand getActualGTW = new SqlCommand("db_datareader.getActualGTW", conn);
            getActualGTW.CommandType = System.Data.CommandType.StoredProcedure;
            getActualGTW.Parameters.Add("@ActualGTWFPC", SqlDbType.NVarChar, 10).Value = actualGTWFPC;
            double actualGTW = Convert.ToDouble(getActualGTW.ExecuteScalar());

            return actualGTW;
        }

        /// <summary>
        /// Decodes the option string in SMOFSCodes into component codes, flags and mass, writes
        /// them into inVariables and returns it. Each item is found by searching for its
        /// five-character key. Component fields take the key plus the two characters after it,
        /// seven characters in all, while flags read the characters right after the key. The
        /// database is queried for tyre radius, front-wheel-drive configuration and total mass.
        /// </summary>
        public InVariables ExtractDataFromSMOFSCode(InVariables inVariables, SqlConnection conn)
        {
            // IndexOf returns the first occurrence of each key anywhere in the option string.
            string rearAxle = "00021";
            string rearAxleRatio = "00022";
            string gearbox = "00017";
            string engine = "00408";
            string tyre = "00845";
            string cab = "00042";
            string dim = "00448";
            string exhaustBrake = "00404";
            string totalMass = "03769";
            string roadType = "00001";
            string retarder = "02519";
            string gearboxApplication = "02365";
            string gearboxPlacement = "04579";

            int index = inVariables.SMOFSCodes.IndexOf(rearAxle);
            // Substring(index, 7) throws when the key is missing (index -1) or lies fewer than
            // seven characters from the end. For keys read outside a try block, that exception
            // reaches the caller.
            inVariables.RearAxle = inVariables.SMOFSCodes.Substring(index, 7);

            try
            {
                // Reads the single character after the key: B marks a bus (TruckOrBus false), and
                // any other character marks a truck. The catch defaults to a truck when the read
                // runs past the end of the string.
                index = inVariables.SMOFSCodes.IndexOf(roadType);
                string temp = inVariables.SMOFSCodes.Substring(index + 5, 1);
                if (temp.Trim() == "B")
                    inVariables.TruckOrBus = false;
                else
                    inVariables.TruckOrBus = true;
            }
            catch
            {
                inVariables.TruckOrBus = true;
            }

            try
            {
                // Two characters are read and trimmed, so only Z with whitespace beside it
                // disables the exhaust brake. Every other value, and any failed read, enables it.
                index = inVariables.SMOFSCodes.IndexOf(exhaustBrake);
                string temp = inVariables.SMOFSCodes.Substring(index + 5, 2);
                if (temp.Trim() == "Z")
                    inVariables.ExhaustBrake = false;
                else
                    inVariables.ExhaustBrake = true;
            }
            catch
            {
                inVariables.ExhaustBrake = true;
            }

            index = inVariables.SMOFSCodes.IndexOf(rearAxleRatio);
            inVariables.RatioFinalGear = inVariables.SMOFSCodes.Substring(index, 7);

            index = inVariables.SMOFSCodes.IndexOf(gearbox);
            inVariables.GearBoxType = inVariables.SMOFSCodes.Substring(index, 7);

            //Check if Tipo retarder
            try
            {
                // The character after the placement key selects retarderType. A to D map to fixed
                // names, and any other character or a failed read gives the default code.
                // GetGearBox later only checks whether this value trims to R4100.
                index = inVariables.SMOFSCodes.IndexOf(gearboxPlacement);
                string tipo = inVariables.SMOFSCodes.Substring(index + 5, 1).Trim();
                if (tipo == "A")
                    inVariables.retarderType = "R3500";
                else if (tipo == "B")
                    inVariables.retarderType = "R4100";
                else if (tipo == "C")
                    inVariables.retarderType = "TPNGS";
                else if (tipo == "D")
                    inVariables.retarderType = "R4100D";
                else
                    inVariables.retarderType = "00111Z";
            }
            catch
            {
                inVariables.retarderType = "00111Z";
            }

            //Check if Opticruise
            index = inVariables.SMOFSCodes.IndexOf(retarder);
            // Opticruise is set when the seven characters found at the key held in retarder
            // contain an uppercase A anywhere; the Contains check is case-sensitive.
            if (inVariables.SMOFSCodes.Substring(index, 7).Contains("A"))
                inVariables.Opticruise = true;
            else
                inVariables.Opticruise = false;

            index = inVariables.SMOFSCodes.IndexOf(engine);
            inVariables.EngineType = inVariables.SMOFSCodes.Substring(index, 7);

            index = inVariables.SMOFSCodes.IndexOf(tyre);
            // The tyre lookup opens the connection if it is closed. The configuration query below
            // calls ExecuteReader without opening it, so it depends on this lookup running first.
            inVariables.TireRadius = GetTyreRadieFromFPCDim(inVariables.SMOFSCodes.Substring(index, 7), conn);

            index = inVariables.SMOFSCodes.IndexOf(cab);
            inVariables.CabType = inVariables.SMOFSCodes.Substring(index, 7);
            index = inVariables.SMOFSCodes.IndexOf(dim);
            // dim is reused to hold the trimmed seven characters found at its own key.
            dim = inVariables.SMOFSCodes.Substring(index, 7).Trim();
            SqlCommand getFPCInfo = new SqlCommand("db_datareader.GetConfiguration", conn);
            getFPCInfo.CommandType = CommandType.StoredProcedure;
            getFPCInfo.Parameters.Add("FPCcode", SqlDbType.NChar, 7).Value = dim;
            SqlDataReader rdr = getFPCInfo.ExecuteReader();
            // Front-wheel drive is inferred only from whether GetConfiguration returns any row for
            // that value; the row contents are never read.
            inVariables.FrontWheelDrive = rdr.HasRows;
            // The reader must be closed before the next command, because a SqlConnection allows
            // only one open reader at a time unless multiple active result sets are enabled.
            rdr.Close();
            rdr.Dispose();
            getFPCInfo.Dispose();

            index = inVariables.SMOFSCodes.IndexOf(totalMass);
            // When the key is present, its seven characters are looked up with GetActualGTW, and a
            // lookup with no row yields 0. When the key is absent, 40 is used.
            if (index >= 0) //If totalMass is defined by FPC
            {
                totalMass = inVariables.SMOFSCodes.Substring(index, 7).Trim();
                getFPCInfo = new SqlCommand("db_datareader.GetActualGTW", conn);
                getFPCInfo.CommandType = CommandType.StoredProcedure;
                getFPCInfo.Parameters.Add("@ActualGTWFPC", SqlDbType.NVarChar, 7).Value = totalMass;
                inVariables.TotalMass = Convert.ToDouble(getFPCInfo.ExecuteScalar());
            }
            else
            {
                inVariables.TotalMass = 40;
            }
            //If to light set the designd weight
            if (inVariables.TotalMass < 3) //If vehcile is lighter that 3 tons.
            {
                // For example, a looked-up mass of 0 or 2.5 ends as 40, while exactly 3 is kept.
                inVariables.TotalMass = 40;
            }
            try
            {
                // B selects Emergency and C selects Refuse. Any other character, or a failed read,
                // selects General.
                index = inVariables.SMOFSCodes.IndexOf(gearboxApplication);
                string temp = inVariables.SMOFSCodes.Substring(index + 5, 1);
                if (temp.Trim() == "B")
                    inVariables.AutomaticGearboxApplication = automaticGearboxApplication.Emergency;
                else if (temp.Trim() == "C")
                    inVariables.AutomaticGearboxApplication = automaticGearboxApplication.Refuse;
                else
                    inVariables.AutomaticGearboxApplication = automaticGearboxApplication.General;
            }
            catch
            {
                inVariables.AutomaticGearboxApplication = automaticGearboxApplication.General;
            }

            return inVariables;
        }

        /// <summary>
        /// Loads an engine by code. Scalar fields come from the first row, and every row adds its
        /// RpmStart and RpmEnd to a flat recommended-speed array. Three helpers then add the torque
        /// curve, exhaust-brake curve and fuel maps, each called with close flag false so the
        /// connection stays open between them. Errors are rethrown as a plain Exception carrying
        /// only the original message, and the connection is closed at the end only when
        /// closeWhenFinisched is true.
        /// </summary>
        public EngineData_str GetEngine(SqlConnection conn, string engineFPC, bool closeWhenFinisched)
        {
            EngineData_str engine = new EngineData_str();
            SqlDataReader rdr = null;
            try
            {
                if (ConnectionState.Open != conn.State)
                    conn.Open();
                SqlCommand cmd = new SqlCommand("db_datareader.GetEngineDataByFPC", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@EngineFPC", SqlDbType.Char, 10).Value = engineFPC;
                rdr = cmd.ExecuteReader(CommandBehavior.Default);
                // The result of Read is not checked. With no row, the first column access throws
                // and the lookup fails through the catch below.
                rdr.Read();
                engine.cert = Convert.ToString(rdr["Emission"]).Trim();
                engine.strokeVolume = Convert.ToDouble(rdr["StrokeVolym"]);
                engine.partDynamic = Convert.ToDouble(rdr["PartDynamic"]);
                engine.numberOfCyliders = Convert.ToInt32(rdr["NumberOfCylinder"]);
                engine.maxPower = Convert.ToDouble(rdr["MaxPower"]);
                engine.maxPowerRpm = Convert.ToDouble(rdr["MaxPowerRpm"]);
                engine.name = Convert.ToString(rdr["EngineName"]).Trim();
                engine.maxEngineTorque = Convert.ToDouble(rdr["MaxTorque"]);
                engine.engineType = Convert.ToString(rdr["TypeOfInjection"]).Trim();
                engine.momentOfInertia = Convert.ToDouble(rdr["MomenetOfInertia"]);
                engine.maxBrakeRpm = Convert.ToDouble(rdr["MaxBrakeEngineSpeed"]);
                engine.TypeOfFuel = (TypeOfFuel)Convert.ToInt32(rdr["FuelType"]);

                engine.MaxSulphurDamage = Convert.ToDouble(rdr["SulfurLimitDamage"]);
                engine.MaxSulphurEmission = Convert.ToDouble(rdr["SulfurLimitEmission"]);

                engine.idleEngineSpeed = Convert.ToDouble(rdr["IdleSpeed"]);
                engine.idleFuelConsumption = Convert.ToDouble(rdr["IdleFuelConsumption"]);

                engine.maxBrakeRpm = Convert.ToDouble(rdr["MaxBrakeEngineSpeed"]);


                List<double> recomendedRpm = new List<double>();

                // Pairs are stored in row order. For example, rows (1000, 1300) and (1400, 1600)
                // give [1000, 1300, 1400, 1600].
                recomendedRpm.Add(Convert.ToDouble(rdr["RpmStart"]));
                recomendedRpm.Add(Convert.ToDouble(rdr["RpmEnd"]));

                while (rdr.Read())
                {
                    recomendedRpm.Add(Convert.ToDouble(rdr["RpmStart"]));
                    recomendedRpm.Add(Convert.ToDouble(rdr["RpmEnd"]));
                }
                // Closing is required here, before the helpers below run their own commands on the
                // same connection.
                rdr.Close();
                engine.recomendedEngineSpeed = recomendedRpm.ToArray();

                // GetEngineMaxTorque and GetExhaustBrake swallow their errors and leave their
                // field untouched. The fuel map helper rethrows, which makes the whole engine
                // lookup fail.
                engine = GetEngineMaxTorque(conn, engineFPC, false, engine);

                engine = GetExhaustBrake(conn, engineFPC, false, engine);

                engine = GetEngineFuelConsumption(conn, engineFPC, false, engine); //TM2010
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                if (closeWhenFinisched)
                    conn.Close();
            }
            return engine;
        }

        /// <summary>
        /// Reads the full-load torque curve and scales every torque by kfq, so a torque of 2000 is
        /// stored as 1940. The direct (double) casts require floating-point columns; otherwise they
        /// throw. That error, like any other here, is swallowed, and rpmTorque keeps its previous
        /// value.
        /// </summary>
        private EngineData_str GetEngineMaxTorque(SqlConnection conn, string engineFPC, bool closeWhenFinisched, EngineData_str engine)
        {
            SqlDataReader rdr = null;
            double kfq = 0.97;
            try
            {
                if (ConnectionState.Open != conn.State)
                    conn.Open();
                SqlCommand cmd = new SqlCommand("db_datareader.getEngineMaxTorqueCurve", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@EngineFPC", SqlDbType.Char, 7).Value = engineFPC;
                rdr = cmd.ExecuteReader();
                List<double> rpmList = new List<double>();
                List<double> torqueList = new List<double>();
                while (rdr.Read())
                {
                    rpmList.Add((double)rdr["rpm"]);
                    torqueList.Add((double)rdr["torque"] * kfq);
                }
                // The rpm and torque lists are passed as a two-row jagged array, with rpm first.
                engine.rpmTorque = GetData.ConvertPowerVectors(new double[][] { rpmList.ToArray(), torqueList.ToArray() });
                rdr.Close();
            }
            catch { /*The data handler must reurn a value if no value could be found and not all engines have a max torque curve */}
            finally
            {
                if (closeWhenFinisched)
                    conn.Close();
            }
            return engine;
        }

        /// <summary>
        /// Builds the fuel maps from rows of Rpm, Torque, Value and mapType. Consecutive rows with
        /// the same Rpm are collected into one TorqueAtRpm, which keeps their torque and
        /// consumption values in row order. When Rpm changes, the finished group is added to the
        /// ArrayList for its map type, and that list is created on first use. Rows must therefore
        /// arrive grouped by Rpm, and each group is filed under the map type of its first row.
        /// </summary>
        private EngineData_str GetEngineFuelConsumption(SqlConnection conn, string engineFPC, bool closeWhenFinisched, EngineData_str engine)
        //TM2010 Ny metod.
        {

            try
            {
                if (ConnectionState.Open != conn.State)
                    conn.Open();
                SqlCommand cmd = new SqlCommand("db_datareader.GetEngineFuelMap", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@EngineFPC", SqlDbType.Char, 7).Value = engineFPC;

                SqlDataReader rdr = cmd.ExecuteReader();

                double tempRPM = 0;

                //First value
                rdr.Read();
                TorqueAtRpm ta = new TorqueAtRpm();
                ta.fuelCon = new ArrayList();
                ta.torque = new ArrayList();
                string mapType;

                // An empty result makes these reads throw. The engine is then returned unchanged,
                // so an engine without a fuel map is accepted.
                try
                {
                    ta.rpmMean = Convert.ToDouble(rdr["Rpm"]);
                    ta.fuelCon.Add(Convert.ToDouble(rdr["Value"]));
                    ta.torque.Add(Convert.ToDouble(rdr["Torque"]));
                    mapType = Convert.ToString(rdr["mapType"]).Trim();
                }
                catch
                {
                    rdr.Close(); //Close must be before conn.close(). If not, conn.close() throws an exception
                    if (closeWhenFinisched)
                        conn.Close();
                    return engine;
                }
                tempRPM = ta.rpmMean;
                double rpm, torque, consumption;
                rpm = 0;
                torque = 0;
                consumption = 0;
                // For example, rows at Rpm 1000 with torques 500 and 800, followed by a row at
                // 1200, form a group at 1000 holding [500, 800]. That group is filed when the 1200
                // row arrives, and a new group is started from that row.
                while (rdr.Read())
                {
                    rpm = Convert.ToDouble(rdr["Rpm"]);
                    torque = Convert.ToDouble(rdr["Torque"]);
                    consumption = Convert.ToDouble(rdr["value"]);

                    if (tempRPM != rpm) // New row, add old TorqueAtRpm ta to vector
                    {
                        switch (mapType)
                        {
                            case "static":
                                if (engine.musslaStatic == null)
                                    engine.musslaStatic = new ArrayList();
                                engine.musslaStatic.Add(ta);
                                break;
                            case "dynamic":
                                if (engine.musslaDynamic == null)
                                    engine.musslaDynamic = new ArrayList();
                                engine.musslaDynamic.Add(ta);
                                break;
                            case "ureastatic":
                                if (engine.musslaUreaStatic == null)
                                    engine.musslaUreaStatic = new ArrayList();
                                engine.musslaUreaStatic.Add(ta);
                                break;
                            case "ureadyn":
                                if (engine.musslaUreaDynamic == null)
                                    engine.musslaUreaDynamic = new ArrayList();
                                engine.musslaUreaDynamic.Add(ta);
                                break;
                            case "templownox":
                                if (engine.musslaTempLowNox == null)
                                    engine.musslaTempLowNox = new ArrayList();
                                engine.musslaTempLowNox.Add(ta);
                                break;
                            case "temphighn":
                                if (engine.musslaTempHighNox == null)
                                    engine.musslaTempHighNox = new ArrayList();
                                engine.musslaTempHighNox.Add(ta);
                                break;
                            // An unrecognised map type stops the load, and the exception passes
                            // out through GetEngine.
                            default:
                                throw new Exception("Unknown maptype");
                        }

                        // The new group is seeded with the current row and takes that row's map
                        // type.
                        ta = new TorqueAtRpm();
                        ta.fuelCon = new ArrayList();
                        ta.torque = new ArrayList();
                        ta.rpmMean = rpm;
                        mapType = Convert.ToString(rdr["mapType"]).Trim();
                        ta.fuelCon.Add(consumption);
                        ta.torque.Add(torque);
                        tempRPM = rpm;
                    }
                    else // Same row as last time, add to lists.
                    {
                        ta.torque.Add(torque);
                        ta.fuelCon.Add(consumption);
                    }
                }

                //Last row in tableless new row
                switch (mapType)
                {
                    // The final group never sees an Rpm change, so this switch files it with the
                    // same rules after the loop ends.
                    case "static":
                        if (engine.musslaStatic == null)
                            engine.musslaStatic = new ArrayList();
                        engine.musslaStatic.Add(ta);
                        break;
                    case "dynamic":
                        if (engine.musslaDynamic == null)
                            engine.musslaDynamic = new ArrayList();
                        engine.musslaDynamic.Add(ta);
                        break;
                    case "ureastatic":
                        if (engine.musslaUreaStatic == null)
                            engine.musslaUreaStatic = new ArrayList();
                        engine.musslaUreaStatic.Add(ta);
                        break;
                    case "ureadyn":
                        if (engine.musslaUreaDynamic == null)
                            engine.musslaUreaDynamic = new ArrayList();
                        engine.musslaUreaDynamic.Add(ta);
                        break;
                    case "templownox":
                        if (engine.musslaTempLowNox == null)
                            engine.musslaTempLowNox = new ArrayList();
                        engine.musslaTempLowNox.Add(ta);
                        break;
                    case "temphighn":
                        if (engine.musslaTempHighNox == null)
                            engine.musslaTempHighNox = new ArrayList();
                        engine.musslaTempHighNox.Add(ta);
                        break;
                    default:
                        throw new Exception("Unknown maptype");
                }

                rdr.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (closeWhenFinisched)
                    conn.Close();
            }

            return engine;
        }

        /// <summary>
        /// Reads the exhaust-brake curve into rpmBrake as three index-aligned rows: rpm, brake
        /// torque and idle torque. No rows give three empty arrays. Any error, including a column
        /// that is not floating-point, is swallowed, and rpmBrake keeps its previous value.
        /// </summary>
        private EngineData_str GetExhaustBrake(SqlConnection conn, string engineFPC, bool closeWhenFinisched, EngineData_str engine)
        {
            try
            {
                if (ConnectionState.Open != conn.State)
                    conn.Open();
                SqlCommand cmd = new SqlCommand("db_datareader.getExhaustBrake", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@EngineFPC", SqlDbType.Char, 7).Value = engineFPC;
                SqlDataReader rdr = cmd.ExecuteReader();
                List<double> rpmList = new List<double>();
                List<double> torqueList = new List<double>();
                List<double> idleTorqueList = new List<double>();
                while (rdr.Read())
                {
                    rpmList.Add((double)rdr["rpm"]);
                    torqueList.Add((double)rdr["torque"]);
                    idleTorqueList.Add((double)rdr["idleTorque"]);
                }
                engine.rpmBrake = new double[][] { rpmList.ToArray(), torqueList.ToArray(), idleTorqueList.ToArray() };
                rdr.Close();
            }
            catch { /*The data handler must reurn a value if no value could be found and not all engines have a max torque curve */}
            finally
            {
                if (closeWhenFinisched)
                    conn.Close();
            }
            return engine;
        }

        /// <summary>
        /// Loads a gearbox by code. The first row supplies both the gearbox-wide fields and the
        /// first gear, and each further row adds one gear. Every gear ratio is multiplied by the
        /// angle gear ratio from the first row; for example, a gear ratio of 2.0 with
        /// angleGearRatio 1.5 is stored as 3.0. Errors are rethrown with the original message and
        /// stack trace joined into the new message.
        /// </summary>
        private GearboxData_str GetGearBox(SqlConnection conn, string gearboxFPC, bool closeConnection, string retarderType)
        {
            GearboxData_str gearbox = new GearboxData_str();

            try
            {
                if (conn.State == ConnectionState.Closed)
                    conn.Open();

                SqlCommand cmd = new SqlCommand("db_datareader.GetGearBoxByFPC", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@gearBoxFPC", SqlDbType.Char, 10).Value = gearboxFPC;

                SqlDataReader rdr = cmd.ExecuteReader();

                // The result of Read is not checked. With no row, the column accesses throw and
                // the gearbox lookup fails.
                bool test = rdr.Read();
                gearbox.maxTorque = Convert.ToDouble(rdr["maxTorque"]);
                gearbox.maxGWT = Convert.ToDouble(rdr["maxTractionTonne"]);
                gearbox.gearBoxName = Convert.ToString(rdr["gearBoxName"]).Trim();
                gearbox.gearboxType = Convert.ToInt32(rdr["GearboxType"]);
                gearbox.nrOfCrawlers = Convert.ToInt32(rdr["numberOfCrawlers"]);
                gearbox.numberOfGears = Convert.ToInt32(rdr["numberOfGears"]);
                gearbox.splitLowRatio = Convert.ToDouble(rdr["splitLow"]);
                gearbox.splitHighRatio = Convert.ToDouble(rdr["splitHigh"]);
                double angleRatio = Convert.ToDouble(rdr["angleGearRatio"]);
                gearbox.converterTyp = Convert.ToString(rdr["ConverterName"]).Trim();


                //Check if retarder
                try
                {
                    // A database NULL in refRetarder makes Convert.ToInt32 throw, and that is how
                    // a gearbox without a retarder is detected. Any convertible value means the
                    // gearbox has a retarder.
                    int temp = Convert.ToInt32(rdr["refRetarder"]);
                    gearbox.retarder = true;
                }
                catch
                {
                    gearbox.retarder = false;
                }

                List<double> ratio = new List<double>();
                List<int> lossModel = new List<int>();
                List<double> powerCoeff = new List<double>();
                List<string> gearNames = new List<string>();
                List<double> torqueLimit = new List<double>();

                // The first gear must be taken from the row already read before the loop moves on
                // to the remaining rows.
                ratio.Add(Convert.ToDouble(rdr["Ratio"]) * angleRatio);
                powerCoeff.Add(Convert.ToDouble(rdr["gearEfficiency"]));
                gearNames.Add(Convert.ToString(rdr["Name"]).Trim());
                lossModel.Add(Convert.ToInt32(rdr["lossModel"]));
                torqueLimit.Add(Convert.ToDouble(rdr["TorqueLimit"]));

                while (rdr.Read())
                {
                    ratio.Add(Convert.ToDouble(rdr["Ratio"]) * angleRatio);
                    powerCoeff.Add(Convert.ToDouble(rdr["gearEfficiency"]));
                    gearNames.Add(Convert.ToString(rdr["Name"]));
                    lossModel.Add(Convert.ToInt32(rdr["lossModel"]));
                    torqueLimit.Add(Convert.ToDouble(rdr["TorqueLimit"]));
                }
                gearbox.gearNames = gearNames.ToArray();
                gearbox.gearBoxRatios = ratio.ToArray();
                gearbox.backupLossRatio = powerCoeff.ToArray();
                gearbox.efficiencyModel = lossModel.ToArray();
                gearbox.maxTorqueWithoutReduction = torqueLimit.ToArray();
                rdr.Close();

                // Retarder data is keyed by the gearbox code, except that a retarderType of R4100
                // replaces the key with that name. This runs after the reader is closed because it
                // issues its own command.
                if (gearbox.retarder)
                {
                    if (retarderType.Trim() == "R4100")
                        gearboxFPC = "R4100";
                    gearbox.retarderData_str = getRetarderData(conn, gearboxFPC, false);
                }

            }
            catch (Exception e)
            {
                throw new Exception(e.Message + " " + e.StackTrace);
            }
            finally
            {
                if (closeConnection)
                    conn.Close();
            }

            return gearbox;
        }

        /// <summary>
        /// Reads the converter curve for a gearbox, one point per row. The TR field receives the
        /// AmplificationRatio column, and speedRatio receives the TR column. converterType is
        /// overwritten on each row, so the last row's name is kept. Errors are swallowed, and
        /// whatever was filled so far is returned.
        /// </summary>
        private ConverterData_str GetConverterData(string gearBoxFPC, SqlConnection conn, bool closeConn)
        {
            ConverterData_str converterData = new ConverterData_str();

            try
            {
                if (conn.State == ConnectionState.Closed)
                    conn.Open();
                SqlCommand cmd = new SqlCommand("db_datareader.GetConverterData", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("GearBoxFPC", SqlDbType.Char, 10).Value = gearBoxFPC;

                SqlDataReader rdr = cmd.ExecuteReader();

                List<double> amplification = new List<double>();
                List<double> a = new List<double>();
                List<double> b = new List<double>();
                List<double> speedRatio = new List<double>();

                while (rdr.Read())
                {
                    amplification.Add(Convert.ToDouble(rdr["AmplificationRatio"]));
                    a.Add(Convert.ToDouble(rdr["a"]));
                    b.Add(Convert.ToDouble(rdr["b"]));
                    speedRatio.Add(Convert.ToDouble(rdr["TR"]));
                    converterData.converterType = Convert.ToString(rdr["ConverterName"]);
                }

                converterData.a = a.ToArray();
                converterData.b = b.ToArray();
                converterData.TR = amplification.ToArray();
                converterData.speedRatio = speedRatio.ToArray();
                rdr.Close();
            }
            catch { }
            finally
            {
                if (closeConn)
                    conn.Close();
            }
            return converterData;
        }

        /// <summary>
        /// Fills FuelGroup, densityForSpecificFuelType and energyContentForSpecificFuelType of the
        /// passed fuel from the row for its FuelTypeSpecific, then returns it. Density, sulphur and
        /// CO2 fields are left as passed in, and GetVehicle tests that Density afterwards. No row
        /// makes the column access throw, and the error is rethrown as a plain Exception with the
        /// original message.
        /// </summary>
        private fuelProperties GetFuelData(fuelProperties usedFuel, SqlConnection conn, bool closeConn)
        {
            SqlDataReader rdr = null;
            try
            {
                if (ConnectionState.Open != conn.State)
                    conn.Open();
                SqlCommand cmd = new SqlCommand("db_datareader.GetFuelPropertiesBySpecificFuelType", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("FuelTypeSpecific", SqlDbType.Int).Value = usedFuel.FuelTypeSpecific;
                rdr = cmd.ExecuteReader(CommandBehavior.Default);
                rdr.Read();
                usedFuel.FuelGroup = Convert.ToInt32(rdr["FuelGroup"]);
                usedFuel.densityForSpecificFuelType = Convert.ToDouble(rdr["Density"]);
                usedFuel.energyContentForSpecificFuelType = Convert.ToDouble(rdr["EnergyContent"]);
                rdr.Close();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                if (closeConn)
                    conn.Close();
            }
            return usedFuel;
        }

        /// <summary>
        /// Reads the retarder curve one rpm point per row and stores it twice, as two-row arrays
        /// with the same rpm values: one for brake torque and one for idle torque. maxRetarderPower
        /// and primaryRetarder are overwritten on every row, so the last row's values are kept. A
        /// key with no rows gives empty curves and default scalars, and any error is swallowed.
        /// </summary>
        private RetarderData_str getRetarderData(SqlConnection conn, string gearBoxFPC, bool closeConnection)
        {
            RetarderData_str retarderData = new RetarderData_str();

            try
            {
                if (conn.State == ConnectionState.Closed)
                    conn.Open();
                SqlCommand cmd = new SqlCommand("db_datareader.getRetarderData", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@gearBoxFPC", SqlDbType.Char, 10).Value = gearBoxFPC;

                SqlDataReader rdr = cmd.ExecuteReader();

                List<double> rpm = new List<double>();
                List<double> idleTorque = new List<double>();
                List<double> brakeTorque = new List<double>();

                while (rdr.Read())
                {
                    rpm.Add(Convert.ToDouble(rdr["rpm"]));
                    idleTorque.Add(Convert.ToDouble(rdr["idleTorque"]));
                    brakeTorque.Add(Convert.ToDouble(rdr["brakeTorque"]));
                    retarderData.maxRetarderPower = Convert.ToDouble(rdr["maxCoolingPower"]);
                    retarderData.primaryRetarder = Convert.ToBoolean(rdr["retarderPosition"]);
                }

                // ToArray makes separate copies, so the rpm rows of the two curves do not share an
                // array.
                retarderData.retarderBrakeTorque = new double[2][];
                retarderData.retarderIdleRpmTorque = new double[2][];

                retarderData.retarderBrakeTorque[0] = rpm.ToArray();
                retarderData.retarderBrakeTorque[1] = brakeTorque.ToArray();

                retarderData.retarderIdleRpmTorque[0] = rpm.ToArray();
                retarderData.retarderIdleRpmTorque[1] = idleTorque.ToArray();

                rdr.Close();
            }
            catch { }
            finally
            {
                if (closeConnection)
                    conn.Close();
            }

            return retarderData;
        }

        /// <summary>
        /// Finds the rear axle row matching both the axle code and the ratio code. Only the first
        /// matching row is used, and the load, GTW and traction values are stored as one-element
        /// arrays. A missing match raises ComponentNotFoundException to the caller; every other
        /// error is swallowed and default axle data is returned.
        /// </summary>
        private RearAxleData_str GetRearAxleData(SqlConnection conn, string rearAxleFPC, string rearAxleRatioFPC, bool closeConnection)
        {
            RearAxleData_str rearAxleData = new RearAxleData_str();

            try
            {
                if (conn.State == ConnectionState.Closed)
                    conn.Open();
                SqlCommand cmd = new SqlCommand("db_datareader.GetRearAxleData", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                // A trailing byte below 32, which is a control character, is replaced by a space
                // before the ratio code is sent as CHAR(7); for example, a code ending in a tab
                // ends in a space instead. An empty code makes the index -1 and throws, and the
                // final catch swallows that error.
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(rearAxleRatioFPC);
                if (bytes[bytes.Length - 1] < 32) bytes[bytes.Length - 1] = 32;
                rearAxleRatioFPC = System.Text.Encoding.ASCII.GetString(bytes);

                cmd.Parameters.Add("@RearAxleFPC", SqlDbType.Char, 7).Value = rearAxleFPC;
                cmd.Parameters.Add("@FPCCode", SqlDbType.Char, 7).Value = rearAxleRatioFPC;
                SqlDataReader rdr = cmd.ExecuteReader();

                if (rdr.Read())
                {
                    rearAxleData.driveAxleEfficiency = Convert.ToDouble(rdr["efficiency"]);
                    rearAxleData.ratioFinalGear = Convert.ToDouble(rdr["ratio"]);
                    rearAxleData.name = Convert.ToString(rdr["RearAxleName"]);
                    rearAxleData.driveAxleMaxTorque = Convert.ToDouble(rdr["MaxEngineTorque"]);

                    rearAxleData.driveAxleMaxLoads = new double[1];
                    rearAxleData.driveAxleMaxLoads[0] = Convert.ToDouble(rdr["rearAxleLoad"]);
                    rearAxleData.driveAxleMaxGTW = new double[1];
                    rearAxleData.driveAxleMaxGTW[0] = Convert.ToDouble(rdr["maxGTW"]);
                    rearAxleData.minTractionForce = new double[1];
                    rearAxleData.minTractionForce[0] = Convert.ToDouble(rdr["maxTractionTonne"]);
                }
                else
                {
                    rdr.Close();
                    // This exception is passed on to the caller, so an unknown axle/ratio
                    // combination is reported instead of returning empty data.
                    throw new ComponentNotFoundException(errorCodes.NoRearAxleFound, "RearAxle and RearAxleRatio combination");
                }
                rdr.Close();
            }
            catch (ComponentNotFoundException)
            {
                throw;
            }
            catch { }
            finally
            {
                if (closeConnection)
                    conn.Close();
            }
            return rearAxleData;
        }

        private double GetTyreRadieFromFPCDim(string FPCdim, SqlConnection conn)
        {
            if (conn.State == ConnectionState.Closed)
                conn.Open();

            SqlCommand getTyreRadius = new SqlCommand("db_datareader.GetTyreRadius", conn);
            getTyreRadius.CommandType = CommandType.StoredProcedure;
            getTyreRadius.Parameters.Add("TyreDimFPC", SqlDbType.NVarChar, 10).Value = FPCdim;

            double radius = Convert.ToDouble(getTyreRadius.ExecuteScalar());
            radius = radius / 1000; //To Meter

            return radius;
        }

        /// <summary>
        /// Loads rolling resistance, friction and traction data for one road surface id and keeps
        /// the id string in the result.
        /// </summary>
        private RoadData_str GetRoadData(SqlConnection conn, string roadSurface, bool closeConnection)
        {
            RoadData_str roadData = new RoadData_str();

            try
            {
                if (ConnectionState.Open != conn.State)
                    conn.Open();

                SqlCommand cmd = new SqlCommand("db_datareader.GetRoadSurfaceData", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                // The string id is converted to an int by the parameter when the command runs. A
                // non-numeric id ends up in the empty catch, which returns default road data. A
                // missing surface is passed on to the caller.
                cmd.Parameters.Add("@roadSurfaceId", SqlDbType.Int).Value = roadSurface;
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    roadData.cr1 = Convert.ToDouble(rdr["Cr1"]);
                    roadData.cr2 = Convert.ToDouble(rdr["Cr2"]);
                    roadData.frictionCoef = Convert.ToDouble(rdr["frictionCoeficient"]);
                    roadData.tractionClassSurface = Convert.ToDouble(rdr["tractionClass"]);
                    roadData.languageId = Convert.ToInt32(rdr["languageCode"]);
                    roadData.Id = roadSurface;
                    rdr.Close();
                }
                else
                {
                    rdr.Close();
                    throw new ComponentNotFoundException(errorCodes.NoRoadSurfaceFound, "Unabable to found: " + roadSurface);
                }

            }
            catch (ComponentNotFoundException)
            {
                throw;
            }
            catch { }
            finally
            {
                if (closeConnection)
                    conn.Close();
            }
            return roadData;
        }

        /// <summary>
        /// Loads a road's profile. The first row gives the name, length, start and end altitudes
        /// and traction classes, plus the first segment, and every row adds one slope and one
        /// length. The altitude difference divided by ten times the road length is added to every
        /// slope; for example, start 100, end 150 and length 50 give 50 / 500 = 0.1. Slopes and
        /// lengths go into rows 1 and 2 of the three-row topography array.
        /// </summary>
        private Topography_str GetTopographyData(SqlConnection conn, int stopFrequencyId, int numberOfStops, int roadId, int direction, bool closeConnection)
        {
            Topography_str roadTopography = new Topography_str();

            try
            {
                if (ConnectionState.Open != conn.State)
                    conn.Open();
                SqlCommand cmd = new SqlCommand("db_datareader.GetTopography", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@roadId", SqlDbType.Int).Value = roadId;
                SqlDataReader rdr = cmd.ExecuteReader();

                // The result of Read is not checked. A road id with no rows makes the column
                // access throw, and the error is rethrown as a plain Exception.
                rdr.Read();
                roadTopography.direction = direction;
                roadTopography.name = Convert.ToString(rdr["RoadName"]);
                roadTopography.roadLength = Convert.ToDouble(rdr["totDist"]);
                roadTopography.startStopHight = new double[2];
                roadTopography.startStopHight[0] = Convert.ToDouble(rdr["startAltitude"]);
                roadTopography.startStopHight[1] = Convert.ToDouble(rdr["endAltitude"]);
                roadTopography.TractionClass = new double[2];

                roadTopography.TractionClass[0] = Convert.ToDouble(rdr["kkf"]);
                roadTopography.TractionClass[1] = Convert.ToDouble(rdr["kkr"]);

                List<double> slope = new List<double>();
                List<double> length = new List<double>();

                double roadSlopeCorrection = (roadTopography.startStopHight[1] - roadTopography.startStopHight[0]) / (roadTopography.roadLength * 10);


                slope.Add(Convert.ToDouble(rdr["slope"]) + roadSlopeCorrection);
                length.Add(Convert.ToDouble(rdr["length"]));

                while (rdr.Read())
                {
                    slope.Add(Convert.ToDouble(rdr["slope"]) + roadSlopeCorrection);
                    length.Add(Convert.ToDouble(rdr["length"]));
                }

                double[,] topo = new double[3, slope.Count];
                for (int i = 0; i < slope.Count; i++)
                {
                    topo[1, i] = slope[i];
                    topo[2, i] = length[i];
                }

                roadTopography.topography = topo;
                rdr.Close();

                // A non-negative numberOfStops is used as given, so zero means no stops. A
                // negative value means none was given, and the count becomes the frequency for
                // stopFrequencyId times the road length, e.g. 0.5 × 40 = 20. Convert.ToInt32
                // rounds halves to even, so 2.5 becomes 2.
                if (numberOfStops >= 0)
                {
                    roadTopography.numberOfStop = numberOfStops;
                }
                else
                {
                    // This command runs after the topography reader has been closed, because the
                    // connection allows only one open reader.
                    SqlCommand getFrequency = new SqlCommand("db_datareader.GetStopFrequency", conn);
                    getFrequency.CommandType = CommandType.StoredProcedure;
                    getFrequency.Parameters.Add("@StopFrequencyId", SqlDbType.Int).Value = stopFrequencyId;
                    double stopFreq = Convert.ToDouble(getFrequency.ExecuteScalar());
                    roadTopography.numberOfStop = Convert.ToInt32(stopFreq * roadTopography.roadLength);

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                if (closeConnection)
                    conn.Close();
            }
            return roadTopography;
        }

        #endregion GetVehicle()

        #region GetUserSelections()

        /// <summary>
        /// Loads all warnings and merges rows that share a tblWarningId into one entry. The first
        /// row supplies the code, language id, English text and reason, and each later row with
        /// that id appends a space and its reason; two rows with reasons X and Y give the reason X
        /// Y. FindIndex scans the list for every row, so the cost grows with the square of the
        /// warning count.
        /// </summary>
        public List<Warning> GetAllWarningInfo(SqlConnection conn, bool closeDbConn)
        {
            List<Warning> warningInfo = new List<Warning>();
            try
            {
                if (conn.State == ConnectionState.Closed)
                    conn.Open();
                SqlCommand GetWarnings = new SqlCommand("db_datareader.GetWarningInfo", conn);
                GetWarnings.CommandType = System.Data.CommandType.StoredProcedure;
                SqlDataReader rdr = GetWarnings.ExecuteReader();
                while (rdr.Read())
                {
                    int warningIndex = warningInfo.FindIndex(CheckId(rdr["tblWarningId"].ToString()));
                    if (warningIndex == -1)
                    {
                        Warning warnInfo = new Warning();
                        warnInfo.warningCode = rdr["tblWarningId"].ToString();
                        warnInfo.languageTextCode = Convert.ToInt32(rdr["LanguageId"]);
                        warnInfo.warningTextEng = rdr["warningEng"].ToString();
                        warnInfo.reason = rdr["Reason"].ToString();
                        warningInfo.Add(warnInfo);
                    }
                    else
                    {
                        // The entry is read out, changed and written back, which keeps the change
                        // even when Warning is a value type.
                        Warning warnInfo = warningInfo[warningIndex];
                        warnInfo.reason += " " + rdr["Reason"].ToString();
                        warningInfo[warningIndex] = warnInfo;
                    }
                }
                rdr.Close();
                rdr.Dispose();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + " : Inga varning gick att hämta");
            }
            finally
            {
                // Pass false when more queries will run on this connection, because with true it
                // is both closed and disposed here.
                if (closeDbConn)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            return warningInfo;
        }

        /// <summary>
        /// Returns a predicate that captures id and matches warnings whose warningCode equals it,
        /// for use with FindIndex.
        /// </summary>
        private static Predicate<Warning> CheckId(string id)
        {
            return item => item.warningCode == id;
        }

        /// <summary>
        /// Builds the lists a user can choose from: road surfaces, roads, fuels, topography classes
        /// and stop frequencies, each from its own stored procedure. Every section opens the
        /// connection if needed and closes it in its finally block, so the connection is closed
        /// when the method returns even if it was open on entry. A failure in one section is
        /// rethrown with only its message and stops the later sections.
        /// </summary>
        public PossibleSelections GetPossibleSelections(SqlConnection conn)
        {
            PossibleSelections possibleSelections = new PossibleSelections();
            SqlDataReader rdr;
            SqlCommand cmd;

            //Surface type
            try
            {
                if (ConnectionState.Open != conn.State)
                    conn.Open();
                cmd = new SqlCommand("[db_datareader].[CASTGetRoadSurface]", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                rdr = cmd.ExecuteReader(CommandBehavior.Default);
                List<SurfaceDescription> surfaceInfoList = new List<SurfaceDescription>();
                while (rdr.Read())
                {
                    SurfaceDescription surfaceInfo = new SurfaceDescription();
                    surfaceInfo.Id = Convert.ToString(rdr["surfaceId"]);
                    surfaceInfo.name = Convert.ToString(rdr["surfaceName"]);
                    surfaceInfo.pathToImage = Convert.ToString(rdr["IconPath"]);
                    surfaceInfoList.Add(surfaceInfo);
                }
                possibleSelections.surfaceDescription = surfaceInfoList.ToArray();
                rdr.Close();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                conn.Close();
            }
            //Road
            try
            {
                if (ConnectionState.Open != conn.State)
                    conn.Open();
                cmd = new SqlCommand("[db_datareader].[CASTGetRoad]", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                rdr = cmd.ExecuteReader(CommandBehavior.Default);
                List<RoadDescription> roadInfoList = new List<RoadDescription>();
                while (rdr.Read())
                {
                    RoadDescription roadInfo = new RoadDescription();
                    roadInfo.Id = Convert.ToString(rdr["roadId"]);
                    roadInfo.name = Convert.ToString(rdr["country"]) + ", " + Convert.ToString(rdr["roadName"]);

                    double tractionClass = Convert.ToDouble(rdr["tractionClas"]);
                    // The road's traction class picks its type: below 0.55 is Flat (1), below 0.8
                    // is Hilly (2), and anything else is Very Hilly (3). For example, 0.6 gives
                    // Hilly and exactly 0.8 gives Very Hilly.
                    if (tractionClass < 0.55)
                    {
                        roadInfo.TypeEngName = "Flat";
                        roadInfo.RoadTypeId = 1;
                    }
                    else if (tractionClass < 0.8)
                    {
                        roadInfo.TypeEngName = "Hilly";
                        roadInfo.RoadTypeId = 2;
                    }
                    else
                    {
                        roadInfo.TypeEngName = "Very Hilly";
                        roadInfo.RoadTypeId = 3;
                    }

                    roadInfoList.Add(roadInfo);
                }
                possibleSelections.roadDescription = roadInfoList.ToArray();
                rdr.Close();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                conn.Close();
            }

            //Fuel specification
            try
            {
                if (ConnectionState.Open != conn.State)
                    conn.Open();
                cmd = new SqlCommand("[db_datareader].[CASTGetFuelDensity]", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                rdr = cmd.ExecuteReader(CommandBehavior.Default);
                List<FuelDensityDescription> fuelDensityDescriptionList = new List<FuelDensityDescription>();
                List<fuelProperties> fuelDescriptionList = new List<fuelProperties>();
                while (rdr.Read())
                {
                    // Each row feeds two parallel arrays with matching indexes. One is a display
                    // entry whose density is the number turned into a string with the current
                    // culture, and the other is a full fuelProperties record.
                    FuelDensityDescription fuelDensityDescription = new FuelDensityDescription();
                    fuelProperties fuelDescription = new fuelProperties();

                    fuelDensityDescription.Id = Convert.ToString(rdr["FuelId"]);
                    fuelDensityDescription.name = Convert.ToString(rdr["EngName"]);
                    fuelDensityDescription.density = Convert.ToDouble(rdr["Density"]).ToString();

                    fuelDescription.CO2Reduction = Convert.ToDouble(rdr["CO2Reduction"]);
                    fuelDescription.SulphurContent = Convert.ToDouble(rdr["SulphurContent"]);
                    fuelDescription.energyContentForSpecificFuelType = Convert.ToDouble(rdr["EnergyContent"]);
                    fuelDescription.Density = Convert.ToDouble(rdr["Density"]);
                    fuelDescription.FuelGroup = Convert.ToInt32(rdr["FuelGroup"]);
                    fuelDescription.FuelTypeSpecific = Convert.ToInt32(rdr["FuelTypeSpecific"]);

                    fuelDescriptionList.Add(fuelDescription);
                    fuelDensityDescriptionList.Add(fuelDensityDescription);
                }
                possibleSelections.fuelDensityDescription = fuelDensityDescriptionList.ToArray();
                possibleSelections.fuelDescription = fuelDescriptionList.ToArray();
                rdr.Close();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                conn.Close();
            }
            //type of topography
            try
            {
                if (ConnectionState.Open != conn.State)
                    conn.Open();
                cmd = new SqlCommand("[db_datareader].[CASTGetTopographyClass]", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                rdr = cmd.ExecuteReader(CommandBehavior.Default);
                List<TypeOfTopography> typeOfTopography = new List<TypeOfTopography>();
                while (rdr.Read())
                {
                    TypeOfTopography topographyType = new TypeOfTopography();
                    topographyType.Id = Convert.ToInt32(rdr["topographyClass"]);
                    topographyType.pathToImage = Convert.ToString(rdr["pathToIcon"]);
                    topographyType.engName = Convert.ToString(rdr["engName"]);
                    typeOfTopography.Add(topographyType);
                }
                possibleSelections.typeOfTopography = typeOfTopography.ToArray();
                rdr.Close();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                conn.Close();
            }


            //stopFrequency
            try
            {
                if (ConnectionState.Open != conn.State)
                    conn.Open();
                cmd = new SqlCommand("[db_datareader].[CASTGetStopFrequency]", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                rdr = cmd.ExecuteReader(CommandBehavior.Default);
                List<StopFrequency> StopFrequencyList = new List<StopFrequency>();
                while (rdr.Read())
                {
                    StopFrequency sp = new StopFrequency();
                    sp.stopFrequencyId = Convert.ToString(rdr["stopFrequencyId"]);
                    sp.stopFrequency = Convert.ToDouble(rdr["stopFrequency"]);
                    sp.pathToImage = Convert.ToString(rdr["pathToIcon"]);
                    sp.engName = Convert.ToString(rdr["engName"]);
                    StopFrequencyList.Add(sp);
                }
                possibleSelections.stopFrequency = StopFrequencyList.ToArray();
                rdr.Close();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                conn.Close();
            }




            return possibleSelections;

        }
        /// <summary>
        /// Checks the whole string against a pattern: one to five characters that are digits or a
        /// plus sign, then one uppercase letter, then one uppercase letter, vertical bar or
        /// whitespace character. For example, 12345AB and 12A followed by a space match, while
        /// 123456AB and 12ab do not. A null argument makes Regex.IsMatch throw
        /// ArgumentNullException.
        /// </summary>
        public bool IsFpcCode(string FPCToCheck)
        {
            if (System.Text.RegularExpressions.Regex.IsMatch(FPCToCheck,
                    @"^[\d+]{1,5}[A-Z]{1}[A-Z|\s]{1}$"))
            { return true; }
            else
            { return false; }
        }
        #endregion GetUserSelections()
    }
}
