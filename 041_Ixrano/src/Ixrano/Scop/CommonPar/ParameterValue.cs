#region Kopia
namespace Ixrano.Scop.CommonPar
{
	/// <summary>
	/// Summary description for ParameterValue.
	/// </summary>
	public class ParameterValue
	{
		/// <summary>
		/// Const values are compiled into calling assemblies, so changing one requires rebuilding
		/// those callers too. The static fields below are read at run time and can be reassigned.
		/// </summary>
		public const double MAX_TRACTION_CLASS = 3;
		public const double MIN_FORCE_MARGING_AT_GEAR_SHIFT = 1000;
        public const double TORQUE_DERIVATIVE_SMOKE_LIMITER = 500;  //Max allowed torque derivative
        public const double TORQUE_WITHOUT_TURBO_PER_CYLINDER = 180;  //Some "unturbocharged" engines can produce more power than other ones and the "torque" per cylinder does not seem to be a good define of that 
        public const double GEAR_Time1 = 0.5;
		public const double GEAR_Time2 = 1.5;
		public const double GEAR_Time3 = 2.0;
		public const double ACCTIME_ITTERATION_STEP = 0.005;
		/// <summary>
		/// Engine speeds in rpm.
		/// </summary>
		public const int GEAR_CHANGING_POINT_LOW_GEAR = 1800; //The upper limit/ optimal gearchanging limit
		public const int GEAR_CHANGING_POINT_HIGH_GEAR = 1600; //The upper limit/ optimal gearchanging limit
        public const double LOWEST_ENGINE_SPEED_AT_GEAR_CHANGE   = 900 ; // Lowest engine speed that is allowed to change a gear down to. For litle vs OM 926 on 700
		public const double ALLOWED_SWUNG_WITH_RETARDER = 7; // If the accelrating time increases more than 2 seconds from one itteration to the next, it wont matter when the speed indicates, swung is to hi ny far.
		public const double ALLOWED_SWUNG_WITHOUT_RETARDER = 3;
		public const double MAX_ALLOWED_ACCELERATION_TIME = 500;
		/// <summary>
		/// 0.972 m/s × 3.6 = 3.5 km/h, and 0.833 m/s × 3.6 = 3.0 km/h.
		/// </summary>
		public const double MAX_ALLOWED_REVERSE_SPEED = 0.972; //in fact 3.5 health safaty
		public const double MAX_RECOMMENDED_REVERSE_SPEED = 0.833; //in fact 3.5 health safaty
		public const double MAX_ALLOWED_GTW_BEFORE_HEAVY_HAULAGE = 150000;
        public const double EURO_6_13LITRE_LOWEST_AVERAGE_POWER_DEMAND_THAT_SIMULATION_IS_VALID = 60; //kW
		public const double OPTICRUISE_RECOMMENDATION_UPPER_LIMIT = 1200;
		public const double OPTICRUISE_STRONG_RECOMMENDATION_UPPER_LIMIT = 1020;
		public const double MUST_HAVE_CRUISING_RPM_ABOVE_THIS_VALUE = 800;
		public const double ACCELLERATIONTIME_UNCERTAIN_BELOW_THIS_LIMIT = 10;
        /// <summary>
        /// 503.15 K is 230 °C.
        /// </summary>
        public const double KAT_TEMP_BREAKPOINT_FOR_CHOOSING_ENGINE_MODE = 503.15;  //In kelvin, after this temp its a warmed engine
        public const double KAT_TEMP_VARIANCE_FOR_CHOOSING_ENGINE_MODE = 20;
		public const double timeForGearShift = 0.4; //seconds 
        public const double poorEngineFromFactoryFactor = 0.97;
        // percentage of the engineTorque that is lost if you dont drive with the correct speed the first 10 minuts
        public const double EXHAUST_BRAKE_INTO_COOLING_SYSTEM = 0.5; // percentage of the extrabrakignpower ( from the exhaust brake) that goes into the cooling system.
        /// <summary>
        /// Write-only; reads go through the internal fields, so only code in this assembly can read
        /// them.
        /// </summary>
        public static string DBTal
		{
			set { _DBTal = value; }
		}

		public static string DBIV
		{
			set { _DBIV = value; }
		}

		public ParameterValue()
		{
		
		}


		///all paths are set for building release or diskversion 
		public static string PATH_TO_DATABASE = @"ComponentDbCoded\";
        public const string webTestOnserver = "http://webtest01.example/s/scop2/start.asmx"; //for testing old serial code //for new serial code use "SCOP" instead of "SCOP2"
		/// <summary>
		/// The leading backslash roots this at the current drive, not at the program folder. The
		/// one-argument WriteToLogg uses it.
		/// </summary>
		public static string PATH_TO_ERROR_LOGG = @"\log\Scoplog.txt";
		

		internal static string _DBTal = "DB_KEY_PLACEHOLDER";

		internal static string _DBIV = "DB_IV_PLACEHOLDER";


		/// <summary>
		/// Three cruise speeds for each sort. They are mutable statics, so a change affects every
		/// later reader.
		/// </summary>
		public static double cruiseSpeed1Sort1 = 20.0;
		public static double cruiseSpeed2Sort1 = 30.0;
		public static double cruiseSpeed3Sort1 = 40.0;
		public static double cruiseSpeed1Sort2 = 20.0;
		public static double cruiseSpeed2Sort2 = 40.0;
		public static double cruiseSpeed3Sort2 = 50.0;
		public static double cruiseSpeed1Sort3 = 30.0;
		public static double cruiseSpeed2Sort3 = 50.0;
		public static double cruiseSpeed3Sort3 = 60.0;

		public static double idlingTimeSort1 = 75.0;
		public static double idlingTimeSort2 = 75.0;
		public static double idlingTimeSort3 = 55.0;


		//emission:
    public static double gramCO2DieselStochiometric = 2700;
    public static double gramCO2GasStochiometric = 2062.5;
    public static double gramCO2AdBlueStochiometric = 260;

    public static double energyContentCertDiesel = 42.94;
    public static double energyContentCertGas = 40;
    public static double energyContentCertEthanol = 25;

    public static double noxAbsorbtionCertAdBlue = 2;

    public static double densityCertDiesel = 835;
    public static double densityCertGas = 0.7;
    public static double densityCertEthanol = 820;
    public static double densityCertAdBlue = 1080;

    /// <summary>
    /// No initializer, so these stay 0 until assigned.
    /// </summary>
    public static double rpmStart;
    public static double rpmEnd;
    public static double slopeForTests;
	}
}

#endregion
