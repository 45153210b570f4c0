/*
 * Holds one flag per item that can appear in a printout, plus five read-only properties that
 * report whether a report section has any of its items selected.
 */
namespace Ixrano.Scop.IO
{
	public struct printout
	{
		/// <summary>
		/// A default instance has every flag false, so all five section properties are false as
		/// well.
		/// </summary>
		public bool engine;

		/// <summary>
		/// This flag and power, torque, driveAxleWeight, pto, frontArea, airResistanceCoefficient,
		/// ambientTemp, fuelDensity, offsetSpeed, nrOfStops, roadType, frictionCoefficient and
		/// driverSkill feed no section property; setting only torque, for example, leaves all five
		/// false.
		/// </summary>
		public bool certificate;

		public bool power;

		public bool torque;

		public bool gearbox;

		public bool rearAxle;

		public bool rearAxleRatio;

		public bool tyre;

		public bool gtw;

		public bool driveAxleWeight;

		public bool pto;

		public bool frontArea;

		public bool airResistanceCoefficient;

		public bool ambientTemp;

		public bool fuelDensity;

		public bool roadSimulation;

		public bool lifeTimeMilage;

		public bool cruisingSpeed;

		public bool offsetSpeed;

		public bool nrOfStops;

		public bool roadType;

		public bool frictionCoefficient;

		private bool configuration;

		public bool maxHpPerTonne;

		public bool maxVelocity;

		public bool minReverseVelocity;

		public bool maxGradeability;

		public bool maxStartability;

		private bool maxPerformance;

		public bool cruisingGear;

		public bool cruisingRpm;

		public bool cruisingGradeability;

		public bool cruisingHpInReserve;

		public bool cruisingHpPerTonne;

		public bool cruisingAccelleration;

		private bool cruise;

		public bool fuelConFlat;

		public bool realityCorrectionFuel;

		public bool realityCorrectionAdBlue;

		private bool fuelCon;

		public bool fuelConLifetime;

		public bool EnergyConLifetimeMwh;

		public bool EnergyConLifetimeGJ;

		public bool Co2EmissionLifetimeTonne;

		public bool CoEmissionLifetimeTonne;

		public bool NoxEmissionLifetimeTonne;

		public bool PtEmissionLifetimeTonne;

		public bool HcEmissionLifetimeTonne;

		public bool driverSkill;

		/// <summary>
		/// True when any of engine, gearbox, rear axle, rear axle ratio, tyre, GTW, cruising speed
		/// or road simulation is set.
		/// </summary>
		public bool Configuration
		{
			get
			{
				return engine || gearbox || rearAxle || rearAxleRatio || tyre || gtw || cruisingSpeed || roadSimulation;
			}
		}

		public bool MaxPerformance
		{
			get
			{
				return maxHpPerTonne || maxVelocity || minReverseVelocity || maxGradeability || maxStartability;
			}
		}

		public bool Cruise
		{
			get
			{
				return cruisingGear || cruisingGradeability || cruisingRpm || cruisingHpInReserve || cruisingHpPerTonne || cruisingAccelleration;
			}
		}

		/// <summary>
		/// roadSimulation also feeds Configuration, so selecting it alone switches on both
		/// sections.
		/// </summary>
		public bool FuelCon
		{
			get
			{
				return fuelConFlat || roadSimulation || realityCorrectionFuel || realityCorrectionAdBlue;
			}
		}

		/// <summary>
		/// Covers lifetime mileage and every lifetime consumption and emission flag.
		/// </summary>
		public bool Lifetime
		{
			get
			{
				return lifeTimeMilage || fuelConLifetime || EnergyConLifetimeMwh || EnergyConLifetimeGJ || Co2EmissionLifetimeTonne || CoEmissionLifetimeTonne || NoxEmissionLifetimeTonne || PtEmissionLifetimeTonne || HcEmissionLifetimeTonne;
			}
		}
	}
}
