/*
 * Assembles one vehicle's parameter set from an InVariables record. The VehicleData constructor
 * first lets ConvertSMOFScode rewrite that record from its code string when one is present. It
 * then converts units and fills the road, axle, gearbox, engine, converter and topography structs
 * through GetData lookups, falling back to default values where a guarded lookup throws. Several
 * steps depend on earlier ones: the final gear ratio is written into the axle struct after it is
 * read, the fuel coefficient and air density need the engine and fuel data, and the converter read
 * needs the gearbox type. Each component struct has a Clone, and VehicleData.Clone uses these to
 * build a separate copy whose depth differs from struct to struct.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Se.Ixrano.Buc.Data;
using Ixrano.Scop.Component;
using Ixrano.Scop.Phys;
using Ixrano.Scop.CommonPar;

using Ixrano.Scop.IO;
using Engine = Ixrano.Scop.Component.Engine;
using ParameterValue = Ixrano.Scop.CommonPar.ParameterValue;

namespace Ixrano.Scop.IO
{
    /// <summary>
    /// Holds the vehicle's physical and component parameters as public fields. The InVariables
    /// constructor fills most of them once; the parameterless constructor leaves every field at its
    /// default so that Clone can fill them.
    /// </summary>
    public class VehicleData
    {
        public RoadData_str roadData_str;
        public RearAxleData_str rearAxleData_str;
        public GearboxData_str gearboxData_str;
        public EngineData_str engineData_str;
        public ConverterData_str converterData_str;
        public Topography_str topography_str;
        /// <summary>
        /// Comes from DriveTyreCircumference when that string is non-empty, otherwise from the
        /// numeric TireRadius of the input.
        /// </summary>
        public double tireRadius;
        public int numberOfWheels;
        /// <summary>
        /// Set to InVariables.TotalMass times 1000, so an input of 40 becomes 40000.
        /// </summary>
        public double totalMassKgs;
        public double frontalArea;
        public double airResistanceCoeff;
        public double airDensity;
        public double fuelDensityTorqueCoeff;
        /// <summary>
        /// Scaled by 1000 the same way as the total mass, e.g. 10 becomes 10000.
        /// </summary>
        public double driveAxleLoad;
        /// <summary>
        /// Either the input value, or 35/18 (about 1.944) when the input holds the sentinel -100.
        /// </summary>
        public double allowedSwung;
        public double maxRadiatorPower;
        public bool frontWheelDrive;
        /// <summary>
        /// Set from InVariables.PowerTakeOff through ConvertUnit.HpToWatt.
        /// </summary>
        public double powerTakeOff;
        public bool accelerationLimiter;
        public bool powerGearing;
        private bool truckOrBus;
        private double sulphurContent;
        private bool opticruise;
        /// <summary>
        /// Filled by GetData.ReadFuelData. When the loaded fuel density is below 0.001, the
        /// constructor overwrites both Fuel and AdBlue with fixed fallback values.
        /// </summary>
        public fuelProperties Fuel;
        public fuelProperties AdBlue;
        /// <summary>
        /// Never null after the InVariables constructor. A default driver with both factors set to
        /// 1 replaces an input driver that is null or whose SpeedFactor is zero or less.
        /// </summary>
        public DriverSkill Driver; 
       

        public bool Opticruise
        {
            get { return opticruise; }
            set { opticruise = value; }
        }

        public bool TruckOrBus
        {
            get { return truckOrBus; }
            set { truckOrBus = value; }
        }

        public double SulphurContent
        {
            get { return sulphurContent; }
            set { sulphurContent = value; }
        }

        /// <summary>
        /// Order matters here. The code-string rewrite runs first because it overwrites many
        /// InVariables fields read below, and rearAxleData_str must be read before ratioFinalGear
        /// is written into it. Lookups wrapped in empty catch blocks leave their struct at its
        /// default value instead of stopping construction. The drive-axle read, the transfer-box
        /// and final-ratio conversions, the radiator power lookup and the converter read are not
        /// wrapped, so their exceptions reach the caller.
        /// </summary>
        public VehicleData(InVariables vehicle)
        {
            // Only a non-empty code string triggers the rewrite, and the returned record replaces
            // the one that was passed in.
            if (vehicle.SMOFSCodes.Length > 0)
            {
                vehicle = ConvertSMOFScode(vehicle);
            }
            // A non-empty circumference string takes precedence over a numeric TireRadius,
            // including one that ConvertSMOFScode has just set.
            if (vehicle.DriveTyreCircumference.Length > 0)
            {
                ConvertData conv = new ConvertData(ParameterValue.PATH_TO_ERROR_LOGG);
                tireRadius = conv.GetTireRadius(vehicle.DriveTyreCircumference);
            }
            else
            {
                tireRadius = vehicle.TireRadius;
            }


            // These flags are copied straight from the input, which may already hold values that
            // ConvertSMOFScode derived.
            TruckOrBus = vehicle.TruckOrBus;
            powerGearing = vehicle.PowerGearing;
            Opticruise = vehicle.Opticruise;

            accelerationLimiter = vehicle.AccelerationLimiter;
            totalMassKgs = vehicle.TotalMass * 1000;
            frontalArea = vehicle.FrontalArea;
            numberOfWheels = vehicle.NumberOfWheels;
            driveAxleLoad = vehicle.DriveAxleWeigth * 1000;
            airResistanceCoeff = vehicle.AirResistanceCoeff;

            List<Availablity_str> avail=new List<Availablity_str>();
            avail.Add(Availablity_str.Primary);
            avail.Add(Availablity_str.Secundary);
            avail.Add(Availablity_str.History);

            rearAxleData_str = GetData.ReadDriveAxleData(vehicle,avail);
            double transferBoxMultiplier;
            // With front wheel drive, the final ratio is scaled by the low transfer-box ratio;
            // otherwise the multiplier 1 leaves it unchanged.
            if (vehicle.FrontWheelDrive)
            {
                transferBoxMultiplier = GetData.GetTransferboxRatio(vehicle.TransferboxRatioLow);
            }
            else
            {
                transferBoxMultiplier = 1;
            }
            double final;
            // A plain number such as "3.08" is used directly, parsed with the current culture's
            // number format. Anything else goes through GetRearAxelRatio, including the
            // 7-character code that ConvertSMOFScode stores, which does not parse as a number.
            if (!double.TryParse(vehicle.RatioFinalGear, out final))
            {
                ConvertData conv = new ConvertData();
                final = conv.GetRearAxelRatio(vehicle.RatioFinalGear);
            }
            
            // Example: a final ratio of 3.08 with a multiplier of 1 stores 3.08. The product
            // overwrites any value the axle lookup left in this field.
            rearAxleData_str.ratioFinalGear = final * transferBoxMultiplier;

            sulphurContent = vehicle.SulphurConcentration;

            // Engine, fuel, fuel coefficient and air density are read only when an engine type is
            // given. Any exception in this block skips the rest of it, so airDensity and
            // fuelDensityTorqueCoeff then stay 0.
            if (vehicle.EngineType != null)
            {
                try
                {
                    engineData_str = GetData.ReadEngineData(vehicle.EngineType);
                  
                        // This inner catch swallows fuel lookup errors, so that the density check
                        // below can still apply its fallback values.
                        try
                        {
                            Fuel = GetData.ReadFuelData(vehicle.Fuel);
                            AdBlue = GetData.ReadFuelData(vehicle.AdBlue);
                        }
                        catch { }
                        // Fuel's density alone triggers the fallback, which then also overwrites
                        // AdBlue, even when AdBlue itself was read successfully.
                        if (Fuel.Density < 0.001)//omvärdena fuel och addblue för apriori
                        {
                            Fuel.CO2Reduction = 0;
                            Fuel.densityForSpecificFuelType = vehicle.FuelDensity;
                            Fuel.Density = vehicle.FuelDensity;
                            Fuel.energyContentForSpecificFuelType = 43;
                            Fuel.FuelGroup = 0;
                            Fuel.FuelTypeSpecific = 315;
                            Fuel.SulphurContent = 0;
                            Fuel.RealityCorrectionFactor = 1;

                            AdBlue.CO2Reduction = 0;
                            AdBlue.Density = ParameterValue.densityCertAdBlue;
                            AdBlue.densityForSpecificFuelType = ParameterValue.densityCertAdBlue;
                            AdBlue.energyContentForSpecificFuelType = ParameterValue.noxAbsorbtionCertAdBlue;
                            AdBlue.FuelGroup = 1;
                            AdBlue.FuelTypeSpecific = 307;
                            AdBlue.SulphurContent = 0;
                            AdBlue.RealityCorrectionFactor = 1;
                        }
                    // Must come after the fuel fallback, because it reads Fuel, and after the
                    // engine read, because it takes engineData_str.
                    fuelDensityTorqueCoeff = Engine.CalculateFuelDensityCoeffMD17(Fuel, vehicle.AmbientTemp,engineData_str);
                    // Receives this partly built object. Mass, frontal area, tyre radius, axle and
                    // engine data are already set; gearbox, road, radiator power and topography
                    // are still at their defaults at this point.
                    airDensity = Enviroment.CalculateAirDensity(vehicle.AmbientTemp, this);
                    // Set after ReadEngineData, so the input's exhaust-brake flag replaces
                    // whatever the engine lookup returned.
                    engineData_str.hasExhaustBrake = vehicle.ExhaustBrake;
                    // Ambient temperature plus 273.15 plus 230; with AmbientTemp 20 this gives
                    // 523.15.
                    engineData_str.KatTempForChoosingEngineMode = 273.15+230 + vehicle.AmbientTemp;
                    
                }
                catch 
                { 
                }
            }
            // The gearbox and retarder are read only for a non-null gearbox type. A failure leaves
            // gearboxData_str at its default, with retarder false and gearboxType 0.
            if (vehicle.GearBoxType != null)
            {
                try
                {
                        // The automatic-gearbox application passed here may have been derived by
                        // ConvertSMOFScode from the code string.
                        gearboxData_str = GetData.ReadGearBoxData(vehicle.GearBoxType, vehicle.AutomaticGearboxApplication);

                        if (gearboxData_str.retarder)
                        {
                            // A gearbox that has a retarder but no named retarder type gets
                            // "R3500", and that name is also written into the vehicle record.
                            if(vehicle.retarderType==null)
                                vehicle.retarderType = "R3500";//jag är rädd att man alltid hade ett R3500 förut jämfört med idag
                            gearboxData_str.retarderData_str = GetData.ReadRetarderData(vehicle.retarderType);
                        }
                }
                catch 
                {
                }
            }
            // A failed or skipped road lookup leaves roadData_str at its default, so its name, and
            // therefore its ToString, is null.
            if (vehicle.RoadType != null)
            {
                try
                {
                    roadData_str = GetData.ReadRoadTypes(vehicle.RoadType);
                }
                catch { }
            }

            powerTakeOff = ConvertUnit.HpToWatt(vehicle.PowerTakeOff);

            maxRadiatorPower = GetData.GetRadiatorPower(vehicle.CabType, vehicle.FanRatio);

            // -100 acts as a sentinel that selects 35/18. For example, an input of -100 yields
            // about 1.944, while an input of 2.0 is kept as 2.0.
            if (vehicle.AllowedSwung == -100)
                allowedSwung = 35.0 / 18.0;
            else
                allowedSwung = vehicle.AllowedSwung;

            // Converter data is read only when gearboxType is 2. If the gearbox lookup failed, the
            // type is 0, so this read is skipped and converterData_str stays at its default.
            if (2 == gearboxData_str.gearboxType)
                converterData_str = GetData.ReadConverterData(gearboxData_str);
            try
            {
                // On failure only a console message is written; topography_str keeps its default
                // and numberOfStop is not set.
                topography_str = GetData.ReadTopography(vehicle.RoadName, vehicle.Direction);
                topography_str.numberOfStop = vehicle.NumberOfStops;
            }
            catch
            {
                Console.WriteLine("Error when reading topography: " + vehicle.RoadName);            
            }
            // An input driver is used only when it is non-null and has a positive SpeedFactor;
            // otherwise a default driver is built.
            if (vehicle.driverSkillLevel != null && vehicle.driverSkillLevel.SpeedFactor>0)
                this.Driver = vehicle.driverSkillLevel;
            else
            {
                DriverSkill ds = new DriverSkill();
                ds.SpeedFactor = 1; 
                ds.FuelFactor = 1;
                ds.SkillId = "Unskilled";
                ds.TextEng = "Unskilled driver";
                ds.ShowForTruck = true;
                ds.ShowForBus = true;
                ds.LanguageId = 380;
                this.Driver = ds;

            }
        }

        /// <summary>
        /// Leaves every field at its default. Clone uses this constructor and then sets each field
        /// through an object initializer, without repeating any lookup.
        /// </summary>
        public VehicleData ( )
	    {
	    }

        /// <summary>
        /// Rewrites fields of inVariables from its SMOFSCodes string and returns the record. Each
        /// parameter is found by searching for its 5-character prefix with IndexOf. Most parameters
        /// take the 7 characters starting at the match, that is, the prefix plus two characters;
        /// others read one or two characters at i+5, just after the prefix. When a prefix is
        /// absent, IndexOf gives -1, Substring(-1, 7) throws ArgumentOutOfRangeException, and the
        /// catch writes a fixed default. The same happens when fewer than 7 characters remain after
        /// the match.
        /// </summary>
        public static InVariables ConvertSMOFScode(InVariables inVariables)
        {
            
            string smofsPara13 = "00021";
	        string smofsPara15 = "00022";
            string smofsPara17 = "00017";
	        string smofsPara20 = "00408";
	        string smofsPara51 = "00845";
	        string smofsPara46 = "00042";
	        string smofsPara42 = "00448";
            string smofsPara48 = "00803";
	        string smofsPara54 = "00404";
            string smofsPara102 = "03769";
            string smofsPara32 = "00001";//normal/vb
            string smofsPara16 = "02519";//opticruise
            string smofsPara103 = "02365";//fordonsindentitet
            string smofsPara44 = "04579";// Retarder Power
	        int i;
	        // Used only by the total-mass conversion further down.
	        ConvertData conv = new ConvertData();

	        //Calculate Rear Axle data
	        try
	        {
		        i = inVariables.SMOFSCodes.IndexOf(smofsPara13);
		        // The stored piece keeps its prefix, so it has the same 7-character form as the
		        // default in the catch.
		        inVariables.RearAxle =inVariables.SMOFSCodes.Substring(i,7);
	        }
	        catch
	        {
		        inVariables.RearAxle = "00021AK";
	        }
	        string str;
	        try
	        {
		        i = inVariables.SMOFSCodes.IndexOf(smofsPara32);
		        // Reads the single character right after the prefix. Only "B", after trimming,
		        // sets TruckOrBus to false; any other character, including a space, sets it to
		        // true.
		        str = inVariables.SMOFSCodes.Substring(i+5, 1);
		        if (str.Trim().Equals("B"))
		        {
			        inVariables.TruckOrBus = false;
		        }
		        else
		        {
			        inVariables.TruckOrBus = true;
		        }
	        }
	        catch
	        {
		        inVariables.TruckOrBus = true;
	        }
	        try
	        {
		        i = inVariables.SMOFSCodes.IndexOf(smofsPara54);
		        // Two characters are read here, so after trimming only a "Z" followed by
		        // whitespace matches. "Z" followed by another character does not match and leaves
		        // ExhaustBrake true. A "Z" at the very end of the string makes Substring throw,
		        // and the catch also gives true.
		        str = inVariables.SMOFSCodes.Substring(i+5,2);
		        if (str.Trim().Equals("Z"))
		        {
			        inVariables.ExhaustBrake = false;
		        }
		        else
		        {
			        inVariables.ExhaustBrake = true;
		        }
	        }
	        catch
	        {
		        inVariables.ExhaustBrake = true;
	        }

	        // Calculate gear ratio
	        try
	        {
		        i = inVariables.SMOFSCodes.IndexOf(smofsPara15);
		        // The constructor later fails to parse this 7-character code as a number, so it
		        // converts the code through GetRearAxelRatio instead.
		        inVariables.RatioFinalGear =inVariables.SMOFSCodes.Substring(i,7);
	        }
	        catch
	        {
		        inVariables.RatioFinalGear = "00022AV";
	        }

	        //Calculate Gear boxdata
	        try
	        {
		        i = inVariables.SMOFSCodes.IndexOf(smofsPara17);
		        // This must run before the retarder block, which uses GearBoxType when no retarder
		        // code is present.
		        inVariables.GearBoxType =inVariables.SMOFSCodes.Substring(i,7);
	        }
	        catch
	        {
		        inVariables.GearBoxType = "00017TD";
	        }


	        try
	        {
		        i = inVariables.SMOFSCodes.IndexOf(smofsPara44);
		        // Without a retarder code, the type comes from the gearbox table: the entry at
		        // index 9 of what FindGearBox returns for the gearbox type set above, split on
		        // ';', taking the first field.
		        if (i < 0)
			        inVariables.retarderType = GetData.FindGearBox(inVariables.GearBoxType, "SCOPGearBox.dat")[9].Split(';')[0];
			    else
			        {
				        // The letters A to D map to fixed retarder names. Any other letter leaves
				        // retarderType as it was on input.
				        str = inVariables.SMOFSCodes.Substring(i+5, 1).Trim();
				        if ("A".Equals(str))
				        {
					        inVariables.retarderType = "R3500";
				        }
				        else if ("B".Equals(str))
				        {
					        inVariables.retarderType ="R4100";
				        }
				        else if ("C".Equals(str))
				        {
					        inVariables.retarderType = "TPNGS";
				        }
                        else if ("D".Equals(str))
                        {
                            inVariables.retarderType = "R4100D";
                        }
			        }
	        }
	        catch
	        {
		        // Reached on any exception in this block, including a failing gearbox table lookup
		        // or a list with fewer than ten entries.
		        inVariables.retarderType = "00111Z";
	        }


            try
            {
                i = inVariables.SMOFSCodes.IndexOf(smofsPara16);
                // The 7-character piece includes the numeric prefix, which contains no "A", so the
                // test in effect checks the two characters after it. For example, "02519A " gives
                // true. An absent prefix throws, and Opticruise defaults to true.
                if (inVariables.SMOFSCodes.Substring(i, 7).Contains("A"))
                    inVariables.Opticruise = true;
                else
                    inVariables.Opticruise = false;

            }
            catch
            {
                inVariables.Opticruise = true;

            }
	

	        
	        //Calculate engine data
	        try
	        {
		        i =inVariables.SMOFSCodes.IndexOf(smofsPara20);
		        // Once this holds a code, EngineType is non-null, so the constructor's engine
		        // block always runs after a rewrite.
		        inVariables.EngineType =inVariables.SMOFSCodes.Substring(i,7);
	        }
	        catch
	        {
	            inVariables.EngineType ="00408KH";
	        }

	        //Calculate tiresize
	        try
	        {
		        i =inVariables.SMOFSCodes.IndexOf(smofsPara51);
		        // The 7-character piece is turned into a radius by the tyre table lookup. If
		        // either the search or the lookup fails, 0.492 is used.
		        inVariables.TireRadius =GetData.getTireRadiusFromDimFPC(inVariables.SMOFSCodes.Substring(i,7));
	        }
	        catch
	        {
		        inVariables.TireRadius = .492;//285/70R22.5
	        }
	        try
	        {
		        i =inVariables.SMOFSCodes.IndexOf(smofsPara46);
		        inVariables.CabType =inVariables.SMOFSCodes.Substring(i,7);
	        }
	        catch
	        {
		        inVariables.CabType = "00042H";
	        }
	        // Calculate drive
	        try
	        {
		        // The first configuration prefix is tried first. Only when it is absent is the
		        // second prefix tried, with a different data file. In both cases the first
		        // returned row is used.
		        i =inVariables.SMOFSCodes.IndexOf(smofsPara42);
		        String temp;
		        ArrayList konfRows;
		        
		        if (i >= 0)
		        {
			         temp =inVariables.SMOFSCodes.Substring(i,7).Trim();
			         konfRows = GetData.SaveData(temp, "ScopKonfiguration.dat");
			         str = (string)konfRows[0];
		        }
		        else
                {
                    i = inVariables.SMOFSCodes.IndexOf(smofsPara48);
                    temp = inVariables.SMOFSCodes.Substring(i, 7).Trim();
                    konfRows = GetData.SaveData(temp, "ScopKonfiguration-4series.dat");
                    str = (string)konfRows[0];
		        }
                // Field index 2 of that ';'-separated row must read as a boolean word such as
                // "True" or "false". Other text makes Convert.ToBoolean throw, and FrontWheelDrive
                // falls back to false, as it does when neither prefix is present.
                inVariables.FrontWheelDrive = Convert.ToBoolean((string)str.Split(';').GetValue(2));
	        }
	        catch
	        {
                inVariables.FrontWheelDrive = false;
	        }
	        //Calculate vehicle weight
	        try
	        {
		        i =inVariables.SMOFSCodes.IndexOf(smofsPara102);
		        // When the weight prefix is absent, TotalMass keeps its input value. smofsPara102
		        // is reused to hold the extracted piece.
		        if (i >= 0)
		        {
			        smofsPara102 =inVariables.SMOFSCodes.Substring(i,7).Trim();
			        inVariables.TotalMass =conv.GetActualGTWFormFPC(smofsPara102);
		        }
	        }
	        catch
	        {
		        inVariables.TotalMass = 40;
	        }
	        // Any mass under 3, whether it came from input, conversion or the catch, is replaced
	        // by 40. For example, 0 becomes 40, which the constructor later scales to 40000.
	        if (inVariables.TotalMass < 3)
	        {
		        inVariables.TotalMass = 40;
	        }

            try
            {
                i = inVariables.SMOFSCodes.IndexOf(smofsPara103);
                // Reads the single character after the prefix: "B" gives Emergency, "C" gives
                // Refuse, and anything else gives General.
                str = inVariables.SMOFSCodes.Substring(i + 5, 1);
                if (str.Trim().Equals("B"))
                {
                    inVariables.AutomaticGearboxApplication = automaticGearboxApplication.Emergency;
                }
                else if (str.Trim().Equals("C"))
                {
                    inVariables.AutomaticGearboxApplication = automaticGearboxApplication.Refuse;
                }
                else
                {
                    inVariables.AutomaticGearboxApplication = automaticGearboxApplication.General;
                }
            }
            catch
            {
                inVariables.AutomaticGearboxApplication = automaticGearboxApplication.General;
            }
            return inVariables;
        }

        /// <summary>
        /// This copies sub-structs through their own Clone methods. Fuel, AdBlue and Driver are
        /// assigned as they are. Clone on structs whose arrays are null may throw. This applies
        /// to engine and the axle's driveAxleMaxLoads.
        /// </summary>
        public VehicleData Clone()
        {
            // Every field of the class is listed, the private ones included, which the initializer
            // may set because it runs inside the class. Scalars and flags are copied by value; how
            // deep each component copy goes depends on that struct's own Clone.
            return new VehicleData() 
            {
                accelerationLimiter = this.accelerationLimiter,
                airResistanceCoeff = this.airResistanceCoeff,
                airDensity = this.airDensity,
                sulphurContent = this.sulphurContent,
                allowedSwung=this.allowedSwung,
                converterData_str =this.converterData_str.Clone(),
                AdBlue = this.AdBlue,
                driveAxleLoad=this.driveAxleLoad,
                engineData_str = this.engineData_str.Clone(),
                frontalArea = this.frontalArea,
                frontWheelDrive = this.frontWheelDrive,
                Fuel = this.Fuel,
                fuelDensityTorqueCoeff = this.fuelDensityTorqueCoeff,
                gearboxData_str = this.gearboxData_str.Clone(),
                maxRadiatorPower=this.maxRadiatorPower,
                numberOfWheels = this.numberOfWheels,
                powerTakeOff = this.powerTakeOff,
                rearAxleData_str = this.rearAxleData_str.Clone(),
                roadData_str = this.roadData_str.Clone(),
                tireRadius = this.tireRadius,
                topography_str = this.topography_str.Clone(),
                totalMassKgs = this.totalMassKgs,
                powerGearing = this.powerGearing,
                Opticruise=this.Opticruise,
                truckOrBus=this.truckOrBus,
                Driver = this.Driver

            };
        }
    }

    /// <summary>
    /// Road-surface record filled by the road-type lookup. ToString returns name, which is null for
    /// a default value.
    /// </summary>
    public struct RoadData_str
    {
        // Lösa friktions och läderckofficieneter
        public string Id;
        public int languageId;
        public string name;
        public double cr1;//friktonskoeffisient
        public double cr2;
        public double frictionCoef;// läderkoeffisient på asfaldterad vag
        public double tractionClassSurface;
        
        
        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Copies all seven fields. The struct holds only strings and numbers, so the copy shares
        /// nothing mutable with its source.
        /// </summary>
        public RoadData_str Clone()
        {
            return new RoadData_str() 
            { 
                cr1=this.cr1,
                cr2=this.cr2,
                frictionCoef=this.frictionCoef,
                Id = this.Id,
                languageId=this.languageId,
                name = this.name,
                tractionClassSurface
                = this.tractionClassSurface
            };
        }
    }

    public struct GearboxData_str
    {
        // Lösa fill gearboxdata-structen
        public string gearBoxName;
        /// <summary>
        /// Clone passes these arrays to the copy by reference instead of duplicating them.
        /// </summary>
        public double[] gearBoxRatios;
        public string[] gearNames;

        public double splitLowRatio;
        public double splitHighRatio;
        public int numberOfGears;
        public int nrOfCrawlers;
        public int[] efficiencyModel;
        public bool retarder;
        public RetarderData_str retarderData_str;
        public double maxTorque;
        public double maxGWT;
        public int gearboxType ;// -1= Manuel -2= Slave Powershift -3= StraightAirTerminal Powershift
        public string converterTyp;
        public double[] backupLossRatio;
        public double[] maxTorqueWithoutReduction;
        private double angleGearRatio;
        private Availablity_str availabilityTruck;
        private Availablity_str availabilityBus;
        private automaticGearboxApplication automaticGearboxApplication;
        
        public override string ToString()
        {
            return gearBoxName;
        }

        public automaticGearboxApplication AutomaticGearboxApplication
        {
            get { return automaticGearboxApplication; }
            set { automaticGearboxApplication = value; }
        }

        public double AngleGearRatio
        {
            get { return angleGearRatio; }
            set { angleGearRatio = value; }
        }

        public Availablity_str AvailabilityTruck
        {
            get { return availabilityTruck; }
            set { availabilityTruck = value; }
        }

        public Availablity_str AvailabilityBus
        {
            get { return availabilityBus; }
            set { availabilityBus = value; }
        }

        /// <summary>
        /// Only retarderData_str is cloned through its own Clone; every array is shared with the
        /// source struct. The private angle-gear ratio, availability and automatic-application
        /// fields are not set, so they are at their defaults in the result.
        /// </summary>
        public GearboxData_str Clone()
        {
            return new GearboxData_str() 
            {
                backupLossRatio = this.backupLossRatio,
                converterTyp = this.converterTyp,
                efficiencyModel = this.efficiencyModel,
                gearBoxName = this.gearBoxName,
                gearBoxRatios=this.gearBoxRatios,
                gearboxType = this.gearboxType,
                gearNames = this.gearNames,
                maxGWT = this.maxGWT,
                maxTorque = this.maxTorque,
                maxTorqueWithoutReduction = this.maxTorqueWithoutReduction,
                nrOfCrawlers = this.nrOfCrawlers,
                numberOfGears = this.numberOfGears,
                retarder = this.retarder,
                retarderData_str = this.retarderData_str.Clone(),
                splitHighRatio = this.splitHighRatio,
                splitLowRatio = this.splitLowRatio
            };
        }
    }
        
    /// <summary>
    /// Engine record that sorts by maximum power and then by name through CompareTo, and prints as
    /// fixed-width columns.
    /// </summary>
    public struct EngineData_str : IComparable
    {
        public string cert;
        public string name;
        public double[][] rpmTorque;
        public int numberOfCyliders;
        public double strokeVolume;
        public ArrayList musslaStatic;
        public ArrayList musslaDynamic;
        public double partDynamic;
        public string engineType;
        public double[][] rpmBrake;
        public double maxBrakeRpm;
        public bool hasExhaustBrake;
        public double[] recomendedEngineSpeed;
        public double maxEngineTorque;
        public double maxPowerRpm;
        public double maxPower;
        public string engineECU;
        public ArrayList musslaUreaStatic;
        public ArrayList musslaUreaDynamic;
        public ArrayList musslaTempLowNox;
        public ArrayList musslaTempHighNox;
        public double momentOfInertia;// moment of inertia over flywheel
        public Availablity_str availabilityForBus;
        public Availablity_str availabiltyForTrucks;

        public double idleFuelConsumption;
        public double idleEngineSpeed;
        
        private double maxSulphurEmission;
        private double maxSulphurDamage;
        private double katTempForChoosingEngineMode;// method to set the hysteres for engine mode //Calculated in VehicleData
        public double gramNoxEmission;
        public double gramPmEmission;
        public double gramHcEmission;
        public double gramCoEmission;
        private TypeOfFuel typeOfFuel;


        public double KatTempForChoosingEngineMode
        {
            get { return katTempForChoosingEngineMode; }
            set { katTempForChoosingEngineMode = value; }
        }

        public double MaxSulphurDamage
        {
            get { return maxSulphurDamage; }
            set { maxSulphurDamage = value; }
        }

        public double MaxSulphurEmission
        {
            get { return maxSulphurEmission; }
            set { maxSulphurEmission = value; }
        }

        public TypeOfFuel TypeOfFuel
        {
            get { return typeOfFuel; }
            set { typeOfFuel = value; }
        }
    /// <summary>
    /// Pads the text to fixed column starts: name to 9 characters, cert to 17, maxPower to 22, then
    /// appends torque. For example, name "AB" and cert "C" give "AB" plus 7 spaces, then "C" plus 7
    /// spaces. A field already longer than its column pushes the following fields right.
    /// </summary>
    public override string ToString()
    {
        string retval = name;
        while (retval.Length < 9)
        {
            retval += " ";
        }
        retval += cert;
        while (retval.Length < 17)
        {
            retval += " ";
        }
        retval += maxPower;
        while (retval.Length < 22)
        {
            retval += " ";
        }
        retval += maxEngineTorque;
        return retval;
    }

        #region IComparable Members

        /// <summary>
        /// Orders ascending by maxPower, breaking ties by name. For example, this engine at 300
        /// against another at 400 returns -1. Any argument that is not an EngineData_str, including
        /// null, throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is EngineData_str)
            {
                EngineData_str engieInfo = (EngineData_str)obj;

                if (engieInfo.maxPower > maxPower)
                {
                    return -1;
                }
                else if (engieInfo.maxPower == maxPower)
                {
                    return name.CompareTo(engieInfo.name);
                }
                else
                {
                    return 1;
                }
            }
            throw new Exception("Objekt most be off type EngineData_str");
        }

        #endregion

        /// <summary>
        /// Each ArrayList field is shallow-copied only when non-null and otherwise stays null in
        /// the copy; recomendedEngineSpeed is cloned without that check.
        /// </summary>
        public EngineData_str Clone()
        {
            EngineData_str retval = new EngineData_str();
            retval.cert = this.cert;
            retval.engineECU = this.engineECU;
            retval.engineType = this.engineType;
            retval.hasExhaustBrake = this.hasExhaustBrake;
            retval.maxEngineTorque = this.maxEngineTorque;
            retval.maxPower = this.maxPower;
            retval.maxPowerRpm = this.maxPowerRpm;
            retval.momentOfInertia = this.momentOfInertia;
            retval.maxBrakeRpm = this.maxBrakeRpm;
            if (this.musslaDynamic != null)
            {
                retval.musslaDynamic = (ArrayList)this.musslaDynamic.Clone();
            }
            if (this.musslaStatic != null)
            {
                retval.musslaStatic = (ArrayList)this.musslaStatic.Clone();
            }
            if (this.musslaUreaStatic != null)
            {
                retval.musslaUreaStatic = (ArrayList)this.musslaUreaStatic.Clone();
            }
            if (this.musslaUreaDynamic != null)
            {
                retval.musslaUreaDynamic = (ArrayList)this.musslaUreaDynamic.Clone();
            }
            retval.name = this.name;
            retval.numberOfCyliders = this.numberOfCyliders;
            retval.partDynamic = this.partDynamic;
            retval.recomendedEngineSpeed = (double[])this.recomendedEngineSpeed.Clone();
            // rpmBrake and rpmTorque are copied only as outer arrays, and availability is left
            // out.
            retval.rpmBrake = (double[][])this.rpmBrake.Clone();
            retval.rpmTorque = (double[][])this.rpmTorque.Clone();
            retval.strokeVolume = this.strokeVolume;
            retval.TypeOfFuel = this.TypeOfFuel;
            retval.idleFuelConsumption = this.idleFuelConsumption;
            retval.idleEngineSpeed = this.idleEngineSpeed;
            retval.MaxSulphurEmission = this.MaxSulphurEmission;
            retval.MaxSulphurDamage = this.MaxSulphurDamage;
            retval.KatTempForChoosingEngineMode = this.KatTempForChoosingEngineMode;
            retval.gramNoxEmission = this.gramNoxEmission;
            retval.gramPmEmission = this.gramPmEmission;
            retval.gramHcEmission = this.gramHcEmission;
            retval.gramCoEmission = this.gramCoEmission;
            if (this.musslaTempLowNox != null)
            {
                retval.musslaTempLowNox = (ArrayList)this.musslaTempLowNox.Clone();
            }
            if (this.musslaTempHighNox != null)
            {
                retval.musslaTempHighNox = (ArrayList)this.musslaTempHighNox.Clone();
            }
            return retval;
        }
    }

    public struct RearAxleData_str
    {
        public int numberOfRatios;
        public double driveAxleMaxTorque;
        public double driveAxleEfficiency;
        public double[] driveAxleRatios;
        public double[] driveAxleMaxLoads;
        /// <summary>
        /// Written by the VehicleData constructor after the lookup, as the parsed final gear ratio
        /// times the transfer-box multiplier.
        /// </summary>
        public double ratioFinalGear;
        public double[] driveAxleMaxGTW;
        public double[] minTractionForce;
        public string name; 
        private Availablity_str availabilityTruck;
        private Availablity_str availabilityBus;

        public Availablity_str AvailabilityTruck
        {
            get { return availabilityTruck; }
            set { availabilityTruck = value; }
        }

        public Availablity_str AvailabilityBus
        {
            get { return availabilityBus; }
            set { availabilityBus = value; }
        }

        /// <summary>
        /// driveAxleRatios and driveAxleMaxLoads get new arrays, while driveAxleMaxGTW and
        /// minTractionForce are shared with the source struct. The availability fields are not
        /// copied.
        /// </summary>
        public RearAxleData_str Clone()
        {
            RearAxleData_str rear = new RearAxleData_str();
            rear.driveAxleEfficiency = this.driveAxleEfficiency;
            rear.driveAxleMaxGTW = this.driveAxleMaxGTW;
            rear.driveAxleMaxLoads = (double[])this.driveAxleMaxLoads.Clone();
            rear.driveAxleMaxTorque = this.driveAxleMaxTorque;
            if (this.driveAxleRatios != null)
            {
                rear.driveAxleRatios = (double[])this.driveAxleRatios.Clone();
            }
            rear.name = this.name;
            rear.numberOfRatios = this.numberOfRatios;
            rear.ratioFinalGear = this.ratioFinalGear;
            rear.minTractionForce = this.minTractionForce;
            return rear;
        }
        public override string ToString()
        {
            return name;
        }
        // mängden moment i rpm/Nm
        public static double[] LossMatrixRpm = { 300, 500, 700, 900, 1100, 1300, 1400 };
        /// <summary>
        /// LossMatrixRpm has 7 ascending entries and this array has 8, which matches lossMatrix's 7
        /// rows and 8 columns.
        /// </summary>
        public static double[] LossMatrixtorque = { 200, 1000, 2000, 3000, 4000, 5000, 7000, 9000 };

        // från ett högrelealistiskt axelbrott ska detta torde det vara i ursprungsförhållande, innan axeln var klar att testköras
        public static double[,] lossMatrix = { 
                                                    { .9098,    .9738,  .9782,  .9826,  .9835,  .9843,  .9842,  .9841},
                                                    { .8992,    .9723,  .9788,  .9831,  .9837,  .9843,  .9842,  .9841},
                                                    { .8886,    .9709,  .9794,  .9835,  .9839,  .9843,  .9842,  .9842},
                                                    { .8781,    .9695,  .9800,  .9840,  .9841,  .9843,  .9843,  .9842},
                                                    { .8675,    .9680,  .9806,  .9844,  .9843,  .9843,  .9843,  .9843},
                                                    { .8632,    .9673,  .9801,  .9844,  .9844,  .9843,  .9843,  .9843},
                                                    { .8611,    .9669,  .9799,  .9844,  .9844,  .9843,  .9843,  .9843}
                                                };

    }

    public struct RetarderData_str
    {
        public double[][] retarderIdleRpmTorque;
        public double[][] retarderBrakeTorque;
        public double maxRetarderPower;
        public bool primaryRetarder;

        /// <summary>
        /// The jagged arrays are copied only at the outer level, so their inner rows stay shared
        /// with the source struct; null arrays stay null.
        /// </summary>
        public RetarderData_str Clone()
        {
            RetarderData_str retarder = new RetarderData_str();
            retarder.primaryRetarder = this.primaryRetarder;
            retarder.maxRetarderPower = this.maxRetarderPower;
            if (this.retarderBrakeTorque != null)
            {
                retarder.retarderBrakeTorque = (double[][])this.retarderBrakeTorque.Clone();
            }
            if (this.retarderIdleRpmTorque != null)
            {
                retarder.retarderIdleRpmTorque = (double[][])this.retarderIdleRpmTorque.Clone();
            }
            return retarder;
        }
    }

    public struct Topography_str
    {
        public string name;
        /// <summary>
        /// Clone copies this rectangular array of doubles element by element, so the clone's grid
        /// does not change when the source's grid does.
        /// </summary>
        public double[,] topography;
        public double[] startStopHight;
        public double[] TractionClass;
        /// <summary>
        /// Set by the VehicleData constructor from the input's NumberOfStops, and only after the
        /// topography read succeeds.
        /// </summary>
        public int numberOfStop;
        public double roadLength;
        public int direction;
        
        public Topography_str Clone()
        {
            // direction is not copied. Null arrays stay null in the copy.
            return new Topography_str() 
            { 
                name = this.name,
                numberOfStop=this.numberOfStop,
                roadLength = this.roadLength,
                startStopHight = this.startStopHight == null ? null : (double[])this.startStopHight.Clone(),
                topography = this.topography == null ? null : (double[,])this.topography.Clone(),
                TractionClass = this.TractionClass == null ? null : (double[])this.TractionClass.Clone()
            };
        }
    }
    public struct ConverterData_str
    {
        public string converterType;
        public double[] a;
        public double[] b;
        public double[] TR;
        public double[] speedRatio;

        /// <summary>
        /// Each array is copied when it is non-null. Because the elements are doubles, the copy
        /// shares no data with its source.
        /// </summary>
        public ConverterData_str Clone()
        {
            ConverterData_str converter = new ConverterData_str();
            if (this.a != null)
            {
                converter.a = (double[])this.a.Clone();
            }
            if (this.b != null)
            {
                converter.b = (double[])this.b.Clone();
            }
            if (this.converterType != null)
            {
                converter.converterType = this.converterType;
            }
            if (this.speedRatio != null)
            {
                converter.speedRatio = (double[])this.speedRatio.Clone();
            }
            if (this.TR != null)
            {
                converter.TR = (double[])this.TR.Clone();
            }
            return converter;
        }
    }

    public struct Tyre_str : IComparable
    {
        int typeOfToStringMethod;
        public string name;
        public string FPC;
        public double radius;
        public double loadSingel;
        public double loadDouble;
        public string typeOfTyre;

        #region IComparable Members

        /// <summary>
        /// Orders ascending by radius only, so equal radii compare as 0 whatever the names. The
        /// argument is unboxed directly: a different type throws InvalidCastException, and null
        /// throws NullReferenceException.
        /// </summary>
        public int CompareTo(object objectToCompare)
        {
            Tyre_str tire = (Tyre_str) objectToCompare;
            if (this.radius > tire.radius)
            {
                return 1;
            }
            if (this.radius == tire.radius)
            {
                return 0;
            }
            return -1;
        }

        #endregion

        /// <summary>
        /// Write-only selector for ToString's layout; a new value starts at 0.
        /// </summary>
        public int TypeOfToStringMethod
        {
            set { typeOfToStringMethod = value; }
        }

        /// <summary>
        /// Mode 0 gives the name, a tab and the radius. Mode 1 pads the name to 13 characters and
        /// the radius to 20, then writes the single load, " / " and the double load, or "-" when
        /// that load is 0 or less. Any other mode gives the name alone. For example, mode 1 with
        /// loadSingel 3150 and loadDouble 0 ends in "3150 / -".
        /// </summary>
        public override string ToString()
        {
            string temp="";
            switch (typeOfToStringMethod)
            {
                case 0:
                    temp = name + "\t";
                    temp += radius;
                    break;
                case 1:
                    temp = name;
                    while (temp.Length < 13)
                    {
                        temp += " ";
                    }
                    temp += radius.ToString();
                    while (temp.Length < 20)
                    {
                        temp += " ";
                    }
                    temp += loadSingel.ToString();
                    temp+=" / ";
                    if (loadDouble > 0)
                    {
                        temp += loadDouble.ToString();
                    }
                    else
                    {
                        temp += "-";
                    }
                    break;
                default:
                    temp = name;
                    break;
            }
            return temp;
        }
    }
}
