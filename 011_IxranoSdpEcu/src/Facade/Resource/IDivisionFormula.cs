/*
 * Gives a division formula's dividend and divisor, each as a string and as a constant double.
 */
namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    public interface IDivisionFormula
    {
        string Divident { get; }
        double ConstantDivident { get; }
        string Divisor { get; }
        double ConstantDivisor { get; }
    }
}
