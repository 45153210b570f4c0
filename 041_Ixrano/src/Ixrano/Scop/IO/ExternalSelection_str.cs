/*
 * Describes the conditions a run is simulated under: road topography and surface, aerodynamics,
 * PTO load, speeds, stops, weights, mission, direction, mileage and lifetime, plus reality
 * factors.
 */
using Se.Ixrano.Buc.Data;

namespace Ixrano.Scop.IO
{
	public struct ExternalSelection_str
	{
		public RoadToDisplay roadTopography;

		public RoadData_str roadSurface;

		public Aerodynamics aerodynamic;

		public double PTO;

		public double cruisingSpeed;

		public double allowedSwung;

		public int numberOfStops;

		public double stopTime;

		public double idleTime;

		public double totalVehicleWeight;

		public double driveAxleWeight;

		public Mission_str mission;

		public int direction;

		public double annualMilage;

		public int lifeTime;

		public realityFactors realityFactors;

		public TransportMission roadData;

		public bool useDefaultCruisingSpeed;

		public double preRunTime;

		/// <summary>
		/// Multiplies lifeTime by annualMilage; for example, 10 × 120000 gives 1200000.
		/// </summary>
		public double lifetimeMilage
		{
			get
			{
				return lifeTime * annualMilage;
			}
		}

		/// <summary>
		/// Compares road, surface, drag coefficient, rounded front area, PTO, cruising speed,
		/// stops, both weights, mission and direction, and ignores every other field. Two
		/// aerodynamic shapes with different width and height but the same rounded area count as
		/// equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool missionEqual = mission.Equals(((ExternalSelection_str)obj).mission);
			return roadTopography.Equals(((ExternalSelection_str)obj).roadTopography) && roadSurface.Equals(((ExternalSelection_str)obj).roadSurface) && aerodynamic.airResistanceCoefficient.Equals(((ExternalSelection_str)obj).aerodynamic.airResistanceCoefficient) && aerodynamic.frontArea2.Equals(((ExternalSelection_str)obj).aerodynamic.frontArea2) && PTO.Equals(((ExternalSelection_str)obj).PTO) && cruisingSpeed.Equals(((ExternalSelection_str)obj).cruisingSpeed) && numberOfStops.Equals(((ExternalSelection_str)obj).numberOfStops) && totalVehicleWeight.Equals(((ExternalSelection_str)obj).totalVehicleWeight) && driveAxleWeight.Equals(((ExternalSelection_str)obj).driveAxleWeight) && missionEqual && direction.Equals(((ExternalSelection_str)obj).direction);
		}

		public override int GetHashCode()
		{
			// The product is truncated to int before the remainder is taken; for example, 0.6 × 10
			// × 80 × 40000 = 19200000, and 19200000 % 1359 gives 48.
			return (int)(aerodynamic.airResistanceCoefficient * aerodynamic.frontArea2 * cruisingSpeed * totalVehicleWeight) % 1359;
		}
	}
}
