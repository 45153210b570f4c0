#region Kopia
namespace Ixrano.Scop.IO
{
    #region


    #endregion

    /// <summary>
	/// A structure for engine data
	/// </summary>
	public struct EngineData
	{
		public string cert;
		public string name;
        public double[] recomendedEngineSpeed;
		public double maxEngineTorque;
		public double maxPower;
		public double maxPowerRpm;
		private TypeOfFuel typeOfFuel ;

	    public TypeOfFuel TypeOfFuel
	    {
	        get { return typeOfFuel; }
	        set { typeOfFuel = value; }
	    }
	}

	/// <summary>
	/// A structure for type of engine fuel
	/// </summary>
	public enum TypeOfFuel
	{
        /// <summary>
        /// UnKnown = 0 is what an unset struct field holds. Later members are numbered implicitly,
        /// so inserting one shifts all values after it.
        /// </summary>
        UnKnown = 0,
		Diesel,
		Gas,
		Ethanol,
		DieselWithUrea,
        EthanolWithUrea
	}
    /// <summary>
    /// fuelGroup structure basic fuel thay way it is enccoded in the fuel part of the database.
    /// </summary>
    public enum fuelGroupEnum
    {
        Diesel = 0,
        AdBlue = 1,
        Ethanol = 2,
        Gas = 3
    }

    /// <summary>
    /// fuelGroup structure basic fuel thay way it is enccoded in the fuel part of the database.
    /// </summary>
    public struct fuel
    {
        public fuelProperties Diesel;
        public fuelProperties AdBlue;
        public fuelProperties Ethanol;
        public fuelProperties Gas;
        public fuelProperties usedFuel;
    }

    /// <summary>
    /// Every value is explicit; new members need their own number.
    /// </summary>
    public enum fuelTypeSpecific
    {
        DieselSwedishEC1 = 314,
        DieselEuropean = 315,
        DieselHighSulphur = 316,
        DieselB30 = 317,
        DieselB100 = 326,
        EthanolED95 = 327,
        GasFossile = 328,
        GasBio = 329,
        AdBlue = 307
    }
    
}

#endregion
