/*
 * Connection kinds with fixed values. Undefined is 0 and so is the default.
 */
namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    public enum ConnectionType
    {
        Undefined = 0,
        Virtual = 1,
        Local = 2,
        Remote = 3,
        Internal = 4
    }
}
