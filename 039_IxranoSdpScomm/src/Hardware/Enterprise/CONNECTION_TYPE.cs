namespace Ixrano.Sdp.Scomm.Hardware.Enterprise
{
    /// <summary>
    /// Connection type codes of a VCI channel as SCOMM reports them.
    /// </summary>
    public enum CONNECTION_TYPE
    {
        CT_VIRTUAL = 1,
        CT_LOCAL = 2,
        CT_REMOTE = 3,
        CT_INTERNAL = 4
    }
}
