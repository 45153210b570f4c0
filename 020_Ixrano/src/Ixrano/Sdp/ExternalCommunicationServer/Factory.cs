/*
 * Returns the single Enterprise.Manager instance held by that class.
 */
namespace Ixrano.Sdp.ExternalCommunicationServer
{
    public sealed class Factory
    {
        public static Enterprise.Manager IBSManagerInstance()
        {
            return Enterprise.Manager.Instance;
        }
    }
}
