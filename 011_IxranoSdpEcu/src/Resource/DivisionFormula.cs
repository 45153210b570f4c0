/*
 * Supplies the dividend and divisor of a division formula, each both as a variable name and as a
 * constant, read from PLC attributes through the Formula base class on every access.
 */
using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Ecu.Resource
{
    internal class DivisionFormula : Formula, IDivisionFormula
    {
        public DivisionFormula(IPLC plc) : base(plc)
        {
        }

        /// <summary>
        /// Reporting Division is what makes ComputedElement cast to this class and divide, taking
        /// each constant unless it is NaN and otherwise the named variable.
        /// </summary>
        public override FormulaType Type
        {
            get
            {
                return FormulaType.Division;
            }
        }

        public string Divident
        {
            get
            {
                return GetAttributeAsString("Divident");
            }
        }

        public double ConstantDivident
        {
            get
            {
                return GetAttributeAsDouble("ConstantDivident");
            }
        }

        public string Divisor
        {
            get
            {
                return GetAttributeAsString("Divisor");
            }
        }

        public double ConstantDivisor
        {
            get
            {
                return GetAttributeAsDouble("ConstantDivisor");
            }
        }
    }
}
