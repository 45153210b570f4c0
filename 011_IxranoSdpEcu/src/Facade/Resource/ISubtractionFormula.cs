/*
 * Gives a subtraction formula's minuend and subtrahend, each as a string and a constant double.
 */
namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    public interface ISubtractionFormula
    {
        string Minuend { get; }
        double ConstantMinuend { get; }
        string Subtrahend { get; }
        double ConstantSubtrahend { get; }
    }
}
