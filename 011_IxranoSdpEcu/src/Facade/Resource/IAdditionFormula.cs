/*
 * Gives the operands of an addition formula: string terms plus constant double terms.
 */
using System.Collections.Generic;

namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    public interface IAdditionFormula
    {
        ICollection<string> Terms { get; }
        ICollection<double> ConstantTerms { get; }
    }
}
