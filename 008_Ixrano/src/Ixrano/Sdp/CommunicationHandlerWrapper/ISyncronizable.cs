/*
 * Thread resume and suspend callbacks, reached from native code through a proxy.
 */
namespace Ixrano.Sdp.CommunicationHandlerWrapper
{
    public interface ISyncronizable
    {
        void ResumeThread();

        void SuspendThread();
    }
}
