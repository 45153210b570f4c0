/*
 * Enumerations for precision, vehicle type and automatic gearbox application.
 */
#region Kopia
namespace Ixrano.Scop.IO
{
    #region

    using Ixrano.Scop.Errors;

    #endregion

    /// <summary>
    /// The values run as powers of ten from 1 to 1000.
    /// </summary>
    public enum numberOfPrecision
    {
        one = 1,
        ten = 10,
        oneHundred = 100,
        oneTousand = 1000
    }
	public enum TypeOfVehicle
	{
        UnKnown = 0,
		LongHaulage = 1,
		RSeries = 2,
		Distrubition = 3,
		PSeries = 4,
		Construction = 5,
		GSeries = 6,
		Coach = 7,
		KBus = 8,
		InterCity = 9,
		NBus = 10,
		City = 11,
        /// <summary>
        /// Members have explicit numbers, so reordering them keeps their stored values.
        /// </summary>
        FromIni = 12,
        IoM=13
	}

	
	public enum automaticGearboxApplication
	{
		Emergency = 0,
		General = 1,
		Refuse = 2
	}

}

#endregion
