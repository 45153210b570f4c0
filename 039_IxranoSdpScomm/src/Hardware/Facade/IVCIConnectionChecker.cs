/*
 * A single yes-or-no query of whether a VCI is connected to the PC.
 */
namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    public interface IVCIConnectionChecker
    {
        bool IsVCIConnectedToPC();
    }
}
