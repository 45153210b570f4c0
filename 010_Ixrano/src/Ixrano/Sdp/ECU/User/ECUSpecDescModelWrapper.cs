using NU = Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// The wrapper class for the ECU specification description
    /// </summary>
    public class ECUSpecDescModelWrapper : NU.ModelWrapper
    {
        private unsafe lh.LogHandlerFactory* _lhf;
        private unsafe lh.ILogHandler* _lh;
    }

    /// <summary>
    /// Ordinals follow declaration order: Changed 0, Unchanged 1, Programmed 2. Reordering them
    /// changes any stored numbers.
    /// </summary>
    public enum PropertyStatus
    {
        Changed,
        Unchanged,
        Programmed
    }
}
