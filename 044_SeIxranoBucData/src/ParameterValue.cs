namespace Se.Ixrano.Buc.Data
{
  /// <summary>
  /// Contains constants that is used in calculations/checks.
  /// Values in this class should only be constants
  /// </summary>
  public class ParameterValue
  {
    public const string webTestOnserver = "http://webtest.example/s/scop2/start.asmx";

    #region app limits
    /// <summary>
    /// Limits the max usefull traction class
    /// </summary>
    public const double MAX_TRACTION_CLASS = 3;
    public const double MIN_FORCE_MARGING_AT_GEAR_SHIFT = 1000;
    #endregion
    /// <summary>
    /// In front of a gearshift there must be no engine torque derivatives for the smoke limiter exceeding this value
    /// </summary>
    public const double TORQUE_DERIVATIVE_SMOKE_LIMITER = 500;
    /// <summary>
    /// Used to calculate remaining soot at low engine temperatures
    /// </summary>
    public const double TORQUE_WITHOUT_TURBO_PER_CYLINDER = 180;
    /// <summary>
    /// GEAR_TIME1 to GEAR_TIME3 rise in order: 0.5, 1.5, 2.
    /// </summary>
    public const double GEAR_TIME1 = 0.5;
    /// <summary>
    /// Gear shift timer = 1.5 sek normally
    /// </summary>
    public const double GEAR_TIME2 = 1.5;
    public const double GEAR_TIME3 = 2;
    /// <summary>
    /// in seconds - Si mod
    /// </summary>
    public const double ACCTIME_ITTERATION_STEP = 0.005;


    /// <summary>
    /// The low-gear changing point (1800) is above the high-gear one (1600).
    /// </summary>
    public const int GEAR_CHANGING_POINT_LOW_GEAR = 1800;
    public const int GEAR_CHANGING_POINT_HIGH_GEAR = 1600;

    /// <summary>
    /// These are static, not const, so they stay 0 until assigned and can be changed by any caller.
    /// </summary>
    public static double RPM_START;
    public static double RPM_END;

    public const double LOWEST_ENGINE_SPEED_AT_GEAR_CHANGE = 900;
    public const double ALLOWED_SWUNG_WITH_RETARDER = 7;
    public const double ALLOWED_SWUNG_WITHOUT_RETARDER = 3;
    public const double MAX_ALLOWED_ACCELERATION_TIME = 500;
    public const double MAX_ALLOWED_REVERSE_SPEED = 0.972;
    public const double MAX_RECOMMENDED_REVERSE_SPEED = 0.833;
    public const double MAX_ALLOWED_GTW_BEFORE_HEAVY_HAULAGE = 150000;
    public const double OPTICRUISE_RECOMMENDATION_UPPER_LIMIT = 1200;
    public const double OPTICRUISE_STRONG_RECOMMENDATION_UPPER_LIMIT = 1020;
    public const double MUST_HAVE_CRUISING_RPM_ABOVE_THIS_VALUE = 800;
    /// <summary>
    /// this is the speed there the acceleration time is ignored.
    /// </summary>
    public const double ACCELLERATIONTIME_UNCERTAIN_BELOW_THIS_LIMIT = 10;
    public const double KAT_TEMP_BREAKPOINT_FOR_CHOOSING_ENGINE_MODE = 503.15;
    public const double KAT_TEMP_VARIANCE_FOR_CHOOSING_ENGINE_MODE = 20;

    /// <summary>
    /// Kept separate from the GEAR_TIME values.
    /// </summary>
    public const double timeForGearShift = 0.4;

    #region variables
    /// <summary>
    /// Static and mutable, so a value set by one caller is seen by all others.
    /// </summary>
    public static double SLOPE_FOR_TESTS;
    /// <summary>
    /// this factor is utilized when poor engine performance from the factory is noticed
    /// </summary>
    public const double poorEngineFromFactoryFactor = 0.97;

    #endregion

    #region Paths and URL

    /// <summary>
    /// The trailing backslash lets a file name be appended directly.
    /// </summary>
    public static string PATH_TO_DATABASE = "ComponentDbCoded\\";
    /// <summary>
    /// The leading backslash expects a folder path to be prepended.
    /// </summary>
    public static string PATH_TO_ERROR_LOGG = "\\log\\Scoplog.txt";

    #endregion

    #region Template User
    /// <summary>
    /// Write-only from outside. The values are read only through the internal fields within this
    /// assembly.
    /// </summary>
    public static string DBTal
    {
      set
      {
        _DBTal = value;
      }
    }
    internal static string _DBTal = "<database-key>";

    public static string DBIV
    {
      set { _DBIV = value; }
    }
    internal static string _DBIV = "<database-iv>";
    #endregion

    #region Fuel calculations
    /// <summary>
    /// Cruise speeds come in sets of three per sort: Sort1 is 20/30/40, Sort2 is 20/40/50, Sort3 is
    /// 30/50/60.
    /// </summary>
    public static double cruiseSpeed1Sort1 = 20;
    public static double cruiseSpeed2Sort1 = 30;
    public static double cruiseSpeed3Sort1 = 40;
    public static double cruiseSpeed1Sort2 = 20;
    public static double cruiseSpeed2Sort2 = 40;
    public static double cruiseSpeed3Sort2 = 50;
    public static double cruiseSpeed1Sort3 = 30;
    public static double cruiseSpeed2Sort3 = 50;
    public static double cruiseSpeed3Sort3 = 60;

    public static double idlingTimeSort1 = 75;
    public static double idlingTimeSort2 = 75;
    public static double idlingTimeSort3 = 55;

    public static double gramCO2DieselStochiometric = 2700;
    public static double gramCO2GasStochiometric = 2062.5;
    public static double gramCO2AdBlueStochiometric = 260;

    /// <summary>
    /// Fuel.EnergyContent subtracts this diesel figure as real_energy, and subtracts
    /// densityCertDiesel from DefaultDensity.
    /// </summary>
    public static double energyContentCertDiesel = 42.94;
    public static double energyContentCertGas = 40;
    public static double energyContentCertEthanol = 25;
    public static double noxAbsorbtionCertAdBlue = 2;

    public static double densityCertDiesel = 835;
    public static double densityCertGas = 0.7;
    public static double densityCertEthanol = 820;
    public static double densityCertAdBlue = 1080;
    #endregion
  }
}
