/*
 * Result containers for one simulation run. ScopResult groups the performance, fuel, ADR, graph,
 * emission and input data with warnings and a success flag, and the other structs hold those
 * parts. ScopResult and AccelerationDiagram override Equals with their own comparison rules. The
 * other structs are plain public-field records with no validation. Arrays inside them are
 * references, so copying a struct shares its arrays rather than duplicating them.
 */
#region Kopia
namespace Ixrano.Scop.IO
{
    #region

    using System.Windows.Forms;

    #endregion

    /// <summary>
	/// A struct containing several other result structs that can be used to identify if results are missing,
	/// that is if the run was compleated successfully.
	/// </summary>
	public struct ScopResult
	{

		/// <summary>
		/// maxPerformanceResult, cruisePerformanceResult, fuelConsumption and adrResult take part
		/// in Equals through the default field-by-field struct comparison. A field added to any of
		/// those structs therefore changes ScopResult equality as well.
		/// </summary>
		public MaxPerformanceResult maxPerformanceResult;
		public CruisePerformanceResult cruisePerformanceResult;
		public FuelConsumptionResult fuelConsumption;
		public Warning[] warnings;
		/// <summary>
		/// recommendation, graphData, emisson, simulationData, simulationNumber and the date and
		/// revision strings take no part in Equals.
		/// </summary>
		public Warning[] recommendation;
		public ADRresult adrResult;
		public GraphData_str graphData;
		public Emission emisson;
		public SimulationData simulationData;
		public int simulationNumber;
		public string modelDate;
	    public string compileDateStars;
		public string revisionSSML;
		/// <summary>
		/// This flag is compared in Equals and is the only input to GetHashCode.
		/// </summary>
		public bool simulationCompleatedSuccessfully;

	    /// <summary>
	    /// obj is unboxed directly. Any other type throws InvalidCastException, and null throws
	    /// NullReferenceException.
	    /// </summary>
	    public override bool Equals(object obj)
	    {
	        ScopResult ss = (ScopResult) obj;

            bool temp = ss.adrResult.Equals(this.adrResult);
            bool temp2 = ss.cruisePerformanceResult.Equals(this.cruisePerformanceResult);
	        bool temp3 = ss.fuelConsumption.Equals(this.fuelConsumption);
	        bool temp4 ;
	        // The warnings rules are as follows. Null equals only null. Empty equals only empty,
	        // so null versus empty is unequal. Otherwise the lengths must match and each pair must
	        // be equal in order, using Warning.Equals.
	        if (ss.warnings == null)
	        {
	            temp4 = this.warnings == null;
	        }
	        else
	        {
	            if (ss.warnings.Length == 0)
	            {
	                temp4 = this.warnings != null && this.warnings.Length == 0;
	            }
	            else
	            {
	                if (this.warnings != null && ss.warnings.Length == this.warnings.Length)
	                {
                        temp4 = false;
	                    // temp4 ends true only if the loop finishes without a mismatch. For
	                    // example, comparing [a,b] with [a,c]: step 0 sets true, step 1 fails,
	                    // resets false and breaks.
	                    for (int i = 0; i < ss.warnings.Length; i++)
	                    {
	                        if (!ss.warnings[i].Equals(this.warnings[i]))
	                        {
                                temp4 = false;
	                            break;
	                        }
                            temp4 = true;
	                    }
	                }
	                else
	                {
                        temp4 = false;
	                }
	            } 
	        }
	        bool temp5 = ss.maxPerformanceResult.Equals(this.maxPerformanceResult);
	        // All five part comparisons have already run, even when an earlier one failed.
	        if (temp && temp2 && temp3 && temp4 && temp5)
	        {
	            if (this.simulationCompleatedSuccessfully == ss.simulationCompleatedSuccessfully)
	            {
	                return true;
	            }
	            return false;
	        }
	        return false;
	    }

	    /// <summary>
	    /// Derived from the success flag alone.
	    /// </summary>
	    public override int GetHashCode()
	    {
            // Equal results always share the flag, so they hash alike. The hash has only two
            // possible values, so all results land in two buckets.
            return this.simulationCompleatedSuccessfully.GetHashCode();
	    }
    }

    /// <summary>
    /// Distance-specific and energy-specific figures are public fields. Lifetime totals sit behind
    /// plain get/set properties.
    /// </summary>
    public struct Emission
	{
		public double COgkm ;
	    public double NOxgkm;
	    public double HCgkm;
		public double MiraSotgkm;
		public double COgkWh;
		public double NOxgkWh;
		public double HCgkWh;
		public double MiraSotgkWh;
		private double co2TonneLifeTime;
		private double noxKgLifeTime;
		private double hcKgLifeTime;
		private double ptKgLifeTime;
		private double energyGjLifeTime;
		private double energyKwhLifeTime;
		private double coKgLifeTime;

	    public double CoKgLifeTime
	    {
	        get { return coKgLifeTime; }
	        set { coKgLifeTime = value; }
	    }

	    public double EnergyMwhLifeTime
	    {
	        get { return energyKwhLifeTime; }
	        set { energyKwhLifeTime = value; }
	    }

	    public double PtKgLifeTime
	    {
	        get { return ptKgLifeTime; }
	        set { ptKgLifeTime = value; }
	    }

	    public double EnergyGjLifeTime
	    {
	        get { return energyGjLifeTime; }
	        set { energyGjLifeTime = value; }
	    }

	    public double HcKgLifeTime
	    {
	        get { return hcKgLifeTime; }
	        set { hcKgLifeTime = value; }
	    }

	    public double NoxKgLifeTime
	    {
	        get { return noxKgLifeTime; }
	        set { noxKgLifeTime = value; }
	    }

	    public double Co2TonneLifeTime
	    {
	        get { return co2TonneLifeTime; }
	        set { co2TonneLifeTime = value; }
	    }
	}

	public struct RoadDescription
	{
		public string Id;
		public string name;
		public string TypeEngName ;
		public int RoadTypeId;
	}

	public struct TypeOfTopography
	{
		public int Id;
		public string engName;
		public byte[] image ;
		public string pathToImage;
	}

	public struct SurfaceDescription
	{
		public string Id;
		public string name;
		public byte[] icon;
		public string pathToImage;
	}

	public struct StopFrequency
	{
		public string stopFrequencyId;
		public double stopFrequency;
		public string engName;
		public string pathToImage;
		public byte[] image ;
	}

	public struct ADRresult
	{
		public double maxTonAllowed;
		public bool isOkForADR;
		public double engineSpeedAtTest ;
		public double actuallyVehicleSpeed ;
		public int gearEngaged;
	}

	public struct StaticForces
	{
		public double tractionForce;
		public double transferableForce ;
		public double availableForce ;
		
		public double rollingResistance;
		public double airResistance;
		public double forceFromGravitation;
		public double powerMarginUpHill;

        public double exhaustBrake;
        public double retaderBrake;

        public double powertrainLosses;
        public double brakeMargin;
	}


    /// <summary>
    /// A struct holding the initial graph data, see User Guid section 1.2.2, that is the graphs can be drawn as soon ase SCOP is startedm without 
    /// performing a simulation.
    /// </summary>
	public struct GraphData_str
	{
		/// <summary>
		/// Each diagram carries raw jagged data plus a byte array for an image. Copying this struct
		/// copies only the array references.
		/// </summary>
		public GearShiftDiagram gearShiftDiagram;
		public AccelerationDiagram accelerationDiagram;
		public BrakeDiagram brakeDiagram ;
		public PowerTorqueDiagram powerTorqueDiagram;
		public GradeAbilityDiagram gradeAbilityDiagram;
	}

	/// <summary>
	/// Aceleratio diagram, see User Guide 1.2.4.2
	/// </summary>
	public struct AccelerationDiagram
	{
		public double[][] graphData;
		public byte[] graphBitMap;
	    /// <summary>
	    /// When this instance has no graphData, it counts as equal to any diagram. graphBitMap is
	    /// never compared.
	    /// </summary>
	    public override bool Equals(object obj)
	    {
	        AccelerationDiagram ss = (AccelerationDiagram)obj;
	        bool temp = false;
	        if (this.graphData == null)
	        {
	            return true;
	        }
	        // Outer lengths must match, then each row's length, then each value through
	        // double.Equals, which treats two NaN values as equal.
	        if (ss.graphData.Length == this.graphData.Length)
	        {
	            for (int i = 0; i < ss.graphData.Length; i++)
	            {
	                if (ss.graphData[i].Length == this.graphData[i].Length)
	                {
	                    for (int j = 0; j < ss.graphData[i].Length; j++)
	                    {
	                        // For example, [[1,2],[3]] against the same values ends with temp
	                        // true. Changing the 3 to 4 returns false at i=1, j=0.
	                        temp =  ss.graphData[i][j].Equals(graphData[i][j]);
	                        if (!temp)
	                        {
	                            return temp;
	                        }
	                    }
	                }
	                else
	                {
	                    return false;
	                }
	            }
	        }
	        else
	        {
	            temp = false;
	        }
	        return temp;
	    }

	    public override int GetHashCode()
	    {
	        return base.GetHashCode();
	    }
	}

	/// <summary>
	/// Gear shifting diagram, see User Guide 1.2.4.1
	/// </summary>
	public struct GearShiftDiagram
	{
		public double[][] graphData;
		public double[] recomendedEngineSpeeds;
		public string[] gearNames;
        private double velocity ;
        private double currentRpm ;
		public byte[] graphBitMap;

	    public double Velocity
	    {
	        get { return velocity; }
	        set { velocity = value; }
	    }

	    public double CurrentRpm
	    {
	        get { return currentRpm; }
	        set { currentRpm = value; }
	    }
	}

	public struct GradeAbilityDiagram
	{
		/// <summary>
		/// The getter returns the array itself, so callers can change its entries in place.
		/// </summary>
		private GradabilityOneGear[] graphData;
		public byte[] image;

	    public GradabilityOneGear[] GraphData
	    {
	        get { return graphData; }
	        set { graphData = value; }
	    }
	}

	public struct GradabilityOneGear
	{
		private string gearName;
		private double[][] graphData;	

	    public string GearName
	    {
	        get { return gearName; }
	        set { gearName = value; }
	    }

	    public double[][] GraphData
	    {
	        get { return graphData; }
	        set { graphData = value; }
	    }
	}

	public struct BrakeDiagram
	{
		public double[][] graphData;
		public byte[] graphBitMap;
	}



	public struct PowerTorqueDiagram
	{
		public double[][] powerTorqueVSrpm ;
		public double[][] powerTorqueVSrpmCertValues;
		public byte[] graphBitMap;
	}

	public struct MaxPerformanceResult
	{
		public double hpPerTon ;
        public double gradeAbility;
        public double startAbility;
        public double maxVelocity ;
        public double minReverseVelocity ;
	}

	public struct CruisePerformanceResult // this struct does not save CruisAccelerationDiagram!!
	{
		public string recommendedGear ;
		public double engineSpeed ;
		public double gradeAbility ;
		public double hpPerTon ;
		public double accelerationTimeToCruise ;
		public double powerInReserv ;
	}


    /// <summary>
    /// The struct containes result from the Fuel consumption tab in SCOP, see User Guide 1.2.3.2
    /// </summary>
	public struct FuelConsumptionResult
	{
		/// <summary>
		/// All twelve fields are compared inside ScopResult.Equals with no tolerance, so a tiny
		/// rounding difference makes two results unequal.
		/// </summary>
		public double fuelConsumptionFlatRoad;
        public double fuelConsumptionRoadSimulation;
		public double fuelConsumptionLifeTime;
		public double meanVelocityRoadSimulation;
		public double adBlueConsumptionFlatRoad;
        public double adBlueConsumptionRoadSimlation;
		public double adBlueConsumptionLifetime;
		public double totalDistance;
		public double averageEngineSpeed;
		public double specificFuelConsumption;
		public double averagePowerDemandRoadSimulation;
		public double AveragePowerDemandFlatRoad;
	}

	public enum Availablity_str
	{
		Primary = 1,// Used in all tools
		Secundary = 2,//Used in all tools
		History = 3,//Not used anymore, but can be in Vehicle formats)
		Deleted = 4 //not used. Confidential data ONLY for IV.
	}

    /// <summary>
    /// The struct conatines the complete vehicle configuration upon whitch the simulation is performed
    /// </summary>
	public struct SimulationData
	{
        /// <summary>
        /// EngineData is a struct and is copied along with SimulationData, but its
        /// recomendedEngineSpeed array stays shared.
        /// </summary>
        public EngineData engine;
		public string gearbox;	
		public string rearAxleType;
		public double rearAxleRatio;
		public string tyres;
		public double frontalArea;
		public double airTemp;
		public RoadData_str road;
		public double GTW;
		public double PTO;
		public double driveAxleWeight;
		public string cruisingSpeed;
        public fuelProperties fuel;
        public fuelProperties adBlue;
	}

    /// <summary>
    /// The enum is backed by a byte. A default-initialised field holds 0, which is not a named
    /// member.
    /// </summary>
    public enum programVersion : byte
    {
        Scop = 1,
        Stars = 2
    }

    public struct startAndStopSimulation
    {
        public double[][] accData;
        public totalDrivingResistance totalResistance;
    }
}

#endregion
