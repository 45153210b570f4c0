/*
 * Contract for objects whose worker thread Supervision can restart or terminate.
 */
namespace Ixrano.Sdp.EnterpriseFramework.ThreadHandling
{
    public interface ISupervisable
    {
        void RestartThread();

        void TerminateThread();
    }
}
