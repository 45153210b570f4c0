/*
 * Singleton that creates BictCommunication objects, whose constructor is internal, so other
 * assemblies obtain them through here.
 */
namespace Ixrano.Sdp.ExternalCommunicationServer.Enterprise
{
    public sealed class Manager
    {
        private Manager()
        {
        }

        public static Manager Instance
        {
            get { return _instance; }
        }

        public static BictCommunication CreateBictCommunication()
        {
            return new BictCommunication();
        }

        private static readonly Manager _instance = new Manager();
    }
}
