namespace Se.Ixrano.Buc.Data
{
    /// <summary>
    /// Fuel group as coded in the fuel data (same numbers as ScopCommon's fuelGroupEnum).
    /// </summary>
    public enum FuelGroupEnum
    {
        Diesel = 0,
        AdBlue = 1,
        Ethanol = 2,
        Gas = 3
    }

    /// <summary>
    /// Specific fuel type; the number is the fuel's language-file number (same numbers as
    /// ScopCommon's fuelTypeSpecific).
    /// </summary>
    public enum FuelTypeEnum
    {
        DieselSwedishEC1 = 314,
        DieselEuropean = 315,
        DieselHighSulphur = 316
    }
}
