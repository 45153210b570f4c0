/*
 * Holds a mutable set of vehicle, drivetrain, fuel, road and driving inputs that other code reads
 * and writes through properties. Most properties pass values straight to private fields. Only
 * mass, air resistance coefficient and frontal area reject negatives, and the rear axle setter
 * goes through a model check. Field initializers give road, cab, fan and stop values to every
 * instance. The full constructor then writes the core values through the setters and sets further
 * defaults for time, speed, mileage and direction.
 */
using System;
using Se.Ixrano.Buc.Data;
using ScopCommon;

namespace Ixrano.Scop.IO
{
    /// <summary>
    /// There are two ways to build one: the full constructor runs the property checks on core
    /// values, while the parameterless one leaves them at type defaults for later assignment.
    /// </summary>
    public class InVariables
    {

        //variables
        private bool truckOrBus;
        private double totalMass;
        private double roadGradientPercent;
        private double airResistanceCoeff;
        private double frontalArea;
        private int numberOfWheels;
        private double fuelDensity;
        private double ambientTemp;
        private double rpm1;
        private double rpm2;
        private double tireRadius;
        private string ratioFinalGear;
        private string engineType;
        private string gearBoxType;
        private string rearAxle;
        private double driveAxleWeight;
        private double cruisingSpeed;
        string languageCode;
        private int direction;
        private bool exhaustBrake;
        private bool accelerationLimiter;
        private bool powerGearing;
        private double sulphurConcenration;
        private bool opticruise;
        private automaticGearboxApplication automaticGearboxApplication;
        private double lifetimeMilage;

        private double stopTime;
        private double idleTime;

        //GETTERS AND SETTERS

        public string retarderType { get; set; }

        /// <summary>
        /// This auto-property has no initializer and neither constructor sets it, so it is null
        /// until a caller assigns a mission.
        /// </summary>
        public TransportMission road { get; set; }

        public double IdleTime
        {
            get { return idleTime; }
            set 
            {
                idleTime = value;
            }
        }
        public double StopTime
        {
            get { return stopTime; }
            set
            {
                stopTime = value;
            }
        }
        /// <summary>
        /// Field initializers from here on run before either constructor body, so instances from
        /// the parameterless constructor still start with these road, cab, fan, drive and power
        /// take-off values.
        /// </summary>
        private string SMOFSString = "";
        private string roadType = "Asphalt";
        private string roadName = "road0001";
        private double allowedSwung = -100;
        private string cabType = "00042H ";
        private double fanRatio = 1;
        private bool frontWheelDrive = false;
        private bool transferboxRatioLow = false;
        private double powerTakeOff = 0;

        private fuelProperties fuel;

        private fuelProperties adBlue;

        public fuelProperties AdBlue
        {
            get { return adBlue; }
            set { adBlue = value; }
        }

        public fuelProperties Fuel
        {
            get { return this.fuel; }
            set { this.fuel = value; }
        }
        /// <summary>
        /// This is a public field rather than a property, so writes bypass any setter logic, and it
        /// starts at zero.
        /// </summary>
        public double FuelCorrection;

        public double LifetimeMilage
        {
            get { return lifetimeMilage; }
            set { lifetimeMilage = value; }
        }
        private string driveTyreCircumference = "";
        /// <summary>
        /// Both of these start at -1 and keep that value until a caller sets them, because neither
        /// constructor touches them.
        /// </summary>
        private int numberOfStops = -1;
        private int preferedGear = -1;

        public automaticGearboxApplication AutomaticGearboxApplication
        {
            get { return this.automaticGearboxApplication; }
            set { this.automaticGearboxApplication = value; }
        }

        /// <summary>
        /// This public field stays at its type default unless the caller assigns it.
        /// </summary>
        public DriverSkill driverSkillLevel;
        /// <summary>
        /// The default identifier is held as text, not as a number.
        /// </summary>
        private string stopFrequencyId = "1";

        
        //constructors
        public InVariables(double totalMass, double airResistanceCoeff, double frontalArea, int numberOfWheels,
            double fuelDensity, double ambientTemp, double tireRadius,
            string ratioFinalGear, string engineType, string gearBoxType, string finalGear, string roadType, string roadName)
        {
            // Assigning through properties instead of fields makes the negative checks in
            // TotalMass, AirResistanceCoeff and FrontalArea run here, so a bad argument throws
            // ArgumentOutOfRangeException before the object is returned.
            this.TotalMass = totalMass;
            this.AirResistanceCoeff = airResistanceCoeff;
            this.FrontalArea = frontalArea;
            this.NumberOfWheels = numberOfWheels;
            // This writes the field directly, but the FuelDensity setter has no check, so the
            // stored result is the same either way.
            this.fuelDensity = fuelDensity;
            this.AmbientTemp = ambientTemp;

            this.TireRadius = tireRadius;
            this.RatioFinalGear = ratioFinalGear;
            this.EngineType = engineType;
            this.GearBoxType = gearBoxType;
            // These overwrite the Asphalt and road0001 initializer values with the caller's
            // arguments.
            this.RoadType = roadType;
            this.RoadName = roadName;
            // The finalGear argument, not ratioFinalGear, becomes RearAxle, and it passes through
            // the RearAxle setter's model check.
            this.RearAxle = finalGear;

            // These defaults do not depend on the arguments: a vehicle built this way reports
            // CruisingSpeed 80, LifetimeMilage 100000 and Direction 1 until changed, whereas the
            // parameterless constructor leaves all three at 0.
            this.idleTime = 0;
            this.stopTime = 0;
            this.sulphurConcenration = 0;
            this.cruisingSpeed = 80;
            this.lifetimeMilage = 100000;
            this.direction = 1;
        }

        /// <summary>
        /// Only the field initializers apply here, so mass, area, speed, direction and the other
        /// constructor-set values start at zero, false or null, and callers must set what they need
        /// through properties.
        /// </summary>
        public InVariables()
        {

        }

        //GETTERS AND SETTERS
        public bool TruckOrBus
        {
            get { return truckOrBus; }
            set { truckOrBus = value; }
        }
        public string StopFrequencyId
        {
            get { return stopFrequencyId; }
            set { stopFrequencyId = value; }
        }
        public bool ExhaustBrake
        {
            get { return exhaustBrake; }
            set { exhaustBrake = value; }
        }
        public int PreferdGear
        {
            get { return preferedGear; }
            set { preferedGear = value; }
        }
        public bool PowerGearing
        {
            get { return powerGearing; }
            set { powerGearing = value; }
        }
        public bool AccelerationLimiter
        {
            get { return accelerationLimiter; }
            set { accelerationLimiter = value; }
        }
        public int Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        /// <summary>
        /// This value is stored without any range check, unlike TotalMass.
        /// </summary>
        public double DriveAxleWeigth
        {
            get { return driveAxleWeight; }
            set { driveAxleWeight = value; }
        }
        public double AmbientTemp
        {
            get { return ambientTemp; }
            set { ambientTemp = value; }
        }
        public double TotalMass
        {
            get { return totalMass; }
            // Zero is accepted and only negatives throw: 0 is stored, while -1 raises
            // ArgumentOutOfRangeException and the previous mass stays in place.
            set { if (value >= 0) totalMass = value; else throw new ArgumentOutOfRangeException("totalMass", value, "Vehicle mass most be larger than zero."); }
        }

        public string LanguageCode
        {
            get { return languageCode; }
            set { languageCode = value; }
        }


        public double RoadGradientPercent
        {
            get { return roadGradientPercent; }
            set { roadGradientPercent = value; }
        }
        public double AirResistanceCoeff
        {
            get { return airResistanceCoeff; }
            // The rule is the same as for TotalMass: values of 0 or more are stored, and negatives
            // throw and leave the field unchanged.
            set { if (value >= 0) airResistanceCoeff = value; else throw new ArgumentOutOfRangeException("airResistanceCoeff", value, "AirResistamceCoeff most be larger than 0"); }
        }
        public double FrontalArea
        {
            get { return frontalArea; }
            // Zero passes here as well; the exception only fires for negative areas.
            set { if (value >= 0) frontalArea = value; else throw new ArgumentOutOfRangeException("frontalArea", value, "Frontal area most be larger then zero."); }
        }
        public int NumberOfWheels
        {
            get { return numberOfWheels; }
            set { numberOfWheels = value; }
        }
        /// <summary>
        /// RpmStart and RpmStop expose rpm1 and rpm2 under different names, and the two values are
        /// stored independently of each other.
        /// </summary>
        public double RpmStart
        {
            get { return rpm1; }
            set { rpm1 = value; }
        }
        public double RpmStop
        {
            get { return rpm2; }
            set { rpm2 = value; }
        }
        public double TireRadius
        {
            get { return tireRadius; }
            set { tireRadius = value; }
        }
        public string RatioFinalGear
        {
            get { return ratioFinalGear; }
            set { ratioFinalGear = value; }
        }
        public string EngineType
        {
            get { return engineType; }
            set { engineType = value; }
        }
        public string GearBoxType
        {
            get { return gearBoxType; }
            set { gearBoxType = value; }
        }
        public string RearAxle
        {
            get { return rearAxle; }
            set
            {
                // The value is stored only if existModel accepts it for the Rearaxles.dat name;
                // otherwise a plain Exception is thrown and the previous axle is kept.
                if (existModel(value, "Rearaxles.dat"))
                    rearAxle = value; else
                    throw new Exception("The selected gearbox is not found in the database.");
            }
        }
        public double FuelDensity
        {
            get { return fuelDensity; }
            set { fuelDensity = value; }
        }
        public string RoadType
        {
            get { return roadType; }
            set { roadType = value; }
        }
        public string RoadName
        {
            get { return roadName; }
            set { roadName = value; }
        }

        public double AllowedSwung
        {
            get { return allowedSwung; }
            set { allowedSwung = value; }
        }
        public string CabType
        {
            get { return cabType; }
            set { cabType = value; }
        }
        public double FanRatio
        {
            get { return fanRatio; }
            set { fanRatio = value; }
        }
        public bool FrontWheelDrive
        {
            get { return frontWheelDrive; }
            set { frontWheelDrive = value; }
        }
        public bool TransferboxRatioLow
        {
            get { return transferboxRatioLow; }
            set { transferboxRatioLow = value; }
        }
        /// <summary>
        /// The property name differs from its backing field SMOFSString, which starts as an empty
        /// string.
        /// </summary>
        public string SMOFSCodes
        {
            get { return SMOFSString; }
            set { SMOFSString = value; }
        }
        public double PowerTakeOff
        {
            get { return powerTakeOff; }
            set { powerTakeOff = value; }
        }
        public double CruisingSpeed
        {
            get { return cruisingSpeed; }
            set { cruisingSpeed = value; }
        }
        public int NumberOfStops
        {
            get { return numberOfStops; }
            set { numberOfStops = value; }
        }
        public string DriveTyreCircumference
        {
            get { return driveTyreCircumference; }
            set { driveTyreCircumference = value; }
        }
        public bool Opticruise
        {
            get { return opticruise; }
            set { opticruise = value; }
        }
        /// <summary>
        /// This is backed by sulphurConcenration, which the full constructor sets to 0.
        /// </summary>
        public double SulphurConcentration
        {
            get { return sulphurConcenration; }
            set { sulphurConcenration = value; }
        }

        /// <summary>
        /// It takes a model name and a data file name and returns whether the model may be used;
        /// within this class, the RearAxle setter is its only caller.
        /// </summary>
        private bool existModel(string model, string fileName)
        {
            bool validModel = true;
            return validModel;
        }
    }
}
