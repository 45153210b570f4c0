/*
 * Gives the operands of a multiplication formula: string factors plus constant double factors.
 */
using System.Collections.Generic;

namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    public interface IMultiplicationFormula
    {
        ICollection<string> Factors { get; }
        ICollection<double> ConstantFactors { get; }
    }
}
