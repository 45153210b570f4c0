/*
 * Pauses and resumes hardware communication with bool results, and is extended by IUSBKeyHandler
 * and IVCIHandler.
 */
namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    public interface IHwHandler
    {
        bool StopHwCommunication();

        bool ResumeHwCommunication();
    }
}
