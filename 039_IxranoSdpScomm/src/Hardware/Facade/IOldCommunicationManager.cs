/*
 * Stops communication, taking a pending flag, and restarts it, without reporting any result.
 */
namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    public interface IOldCommunicationManager
    {
        void StopCommunication(bool isPending);

        void RestartCommunication();
    }
}
