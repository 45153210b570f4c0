namespace Ixrano.Sdp.Scomm.Hardware.Enterprise
{
    /// <summary>
    /// Return code of a SCOMM product request.
    /// </summary>
    public enum ScommError
    {
        SCOMM_REQUEST_OK = 0
    }
}
