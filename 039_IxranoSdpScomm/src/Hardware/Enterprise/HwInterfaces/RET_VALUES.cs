namespace Ixrano.Sdp.Scomm.Hardware.Enterprise.HwInterfaces
{
    /// <summary>
    /// Return values of the SCOMM hardware interface calls for network VCIs.
    /// </summary>
    public enum RET_VALUES
    {
        RET_OK = 0,
        RET_NO_DATA = 1
    }
}
