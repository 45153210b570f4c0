/*
 * Holds program-wide settings: startup and display flags, rpm range, road gradient, ambient
 * temperature, climate, fuel, language and version, visibility lists for engines, gearboxes and
 * rear axles, printout choices, deceleration points and database paths. Its properties only pass
 * values to and from private fields.
 */
using System;
using System.Collections.Generic;

namespace Ixrano.Scop.IO
{
	public struct ConfigSettings_str
	{
		public bool showConfigAtStartup;

		public string VehicleFromLastShutDown;

		public double startRpm;

		public double endRpm;

		public double roadGradient;

		public double ambientTemp;

		public climate climate;

		public fuel fuel;

		public LanguageForSelection language;

		public programVersion programVersion;

		public double PTOPumpEfficiency;

		private bool busOrTruck;

		/// <summary>
		/// Copying this struct copies only the list references, so every copy shares and changes
		/// the same three lists.
		/// </summary>
		private List<Availablity_str> showThisEngines;

		private List<Availablity_str> showThisGearBoxes;

		private List<Availablity_str> showThisRearAxles;

		public printout printout;

		/// <summary>
		/// This property and the next two wrap the capitalized private fields declared near the end
		/// of the struct.
		/// </summary>
		public bool showDeveloperTools
		{
			get
			{
				return ShowDeveloperTools;
			}
			set
			{
				ShowDeveloperTools = value;
			}
		}

		public bool showExtraFunctions
		{
			get
			{
				return ShowExtraFunctions;
			}
			set
			{
				ShowExtraFunctions = value;
			}
		}

		public bool showStars
		{
			get
			{
				return ShowStars;
			}
			set
			{
				ShowStars = value;
			}
		}

		public bool BusOrTruck
		{
			get
			{
				return busOrTruck;
			}
			set
			{
				busOrTruck = value;
			}
		}

		public List<Availablity_str> ShowThisGearBoxes
		{
			get
			{
				return showThisGearBoxes;
			}
			set
			{
				showThisGearBoxes = value;
			}
		}

		public List<Availablity_str> ShowThisEngines
		{
			get
			{
				return showThisEngines;
			}
			set
			{
				showThisEngines = value;
			}
		}

		public List<Availablity_str> ShowThisRearAxles
		{
			get
			{
				return showThisRearAxles;
			}
			set
			{
				showThisRearAxles = value;
			}
		}

		/// <summary>
		/// Point 1 is a single value shared by sorts 1 and 2, while sort 3 has its own first point.
		/// </summary>
		public double DecelerationPoint1Sort1and2;

		public double DecelerationPoint2Sort1;

		public double DecelerationPoint3Sort1;

		public double DecelerationPoint2Sort2;

		public double DecelerationPoint3Sort2;

		public double DecelerationPoint1Sort3;

		public double DecelerationPoint2Sort3;

		public double DecelerationPoint3Sort3;

		public string pathToEngineDB;

		public string pathToGearboxDB;

		public string pathToRoadDB;

		public string pathToStarsArchive;

		public string pathToWorkCataloge;

		public string pathToRearAxleDB;

		private bool ShowStars;

		private bool ShowExtraFunctions;

		private bool ShowDeveloperTools;

		/// <summary>
		/// Only the startup flag, rpm range, gradient, ambient temperature, diesel density,
		/// language and version are compared, so two settings that differ only in paths, lists,
		/// climate, display flags or deceleration points count as equal. obj must be a boxed
		/// ConfigSettings_str.
		/// </summary>
		public override bool Equals(object obj)
		{
			ConfigSettings_str configSettings_str = (ConfigSettings_str)obj;
			return showConfigAtStartup.Equals(configSettings_str.showConfigAtStartup) && startRpm.Equals(configSettings_str.startRpm) && endRpm.Equals(configSettings_str.endRpm) && roadGradient.Equals(configSettings_str.roadGradient) && ambientTemp.Equals(configSettings_str.ambientTemp) && fuel.Diesel.Density.Equals(configSettings_str.fuel.Diesel.Density) && language.Equals(configSettings_str.language) && programVersion.Equals(configSettings_str.programVersion);
		}

		public override int GetHashCode()
		{
			// Uses only fields that Equals compares, and takes the remainder on the double before
			// truncating to int; for example, 1000 × 2000 × 835 % 7349 gives 5891.
			return (int)(startRpm * endRpm * fuel.Diesel.Density % 7349.0);
		}
	}
}
