#region Kopia
namespace Ixrano.Scop.Phys
{
	/// <summary>
	/// Summary description for Constant.
	/// </summary>
	public class Constant
	{
		public const double GRAVITY = 9.8066;		/* Gravity	m/s^2			*/
		/// <summary>
		/// Rounded to six decimals, so it differs from Math.PI by about 6.5e-7.
		/// </summary>
		public const double PI = 3.141592;			/* pi				*/
		public const double AIRDENSITY = 1.168;		/* Air density	kg/m^3		*/
		public const double FUEL_REF_TEMP = 35;
		public const double AIR_REF_TEMP = 25;
		public const int START_ENGINE_REV = 1000;	/* Om skiljekopplingen			*/
		public const double PART_OF_ENGINE_TORQUE_START = 0.65;
		public const double CLUTCH_TORQUE_RAMP_TIME = 0.5;
		public const double STEP_IN_CLUTCH_SIMULATION = 0.005;
		public const int START_GEAR = 1;	 /*If we test a vehicle that has become stuckc, with differential locked we can't load the vehicle.*/
		public const int HILL_TEST_SIMSTEP = 10;
        public const double MOLAR_MASS_AIR = 0.0293; //kg/mol
        /// <summary>
        /// J/(mol·K).
        /// </summary>
        public const double MOLAR_GAS_CONSTANT = 8.314472;
	}
}

#endregion
