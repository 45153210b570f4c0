/*
 * Exposes a formula, a Compute call that takes an ISdpServer, and a double Result.
 */
namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    public interface IComputedElement
    {
        IFormula Formula { get; }
        void Compute(ISdpServer sdpServer);
        double Result { get; }
    }
}
