using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.User
{
    /// <summary>
    /// The ECU business component the guide reads and activates IOs through.
    /// </summary>
    public static class NativeInterface
    {
        public static IECUFactory GetECUFactory()
        {
            return new Factory<IECUFactory>().Get();
        }
    }
}
