/*
 * Subtraction formula read from a PLC node. Each operand is exposed both as a name string and as a
 * constant double, read from the node's attributes on every access.
 */
namespace Ixrano.Sdp.Ecu.Resource {
    using Ixrano.Sdp.Ecu.Facade.Resource;
    using Ixrano.Sdp.ResourceFramework;

    internal class SubtractionFormula : Formula, ISubtractionFormula {
        public SubtractionFormula(IPLC plc) : base(plc) {}

        public override FormulaType Type {
            get { return FormulaType.Subtraction; }
        }

        public string Minuend {
            get { return GetAttributeAsString("Minuend"); }
        }

        /// <summary>
        /// Which of the named or constant forms applies is not decided here.
        /// </summary>
        public double ConstantMinuend {
            get { return GetAttributeAsDouble("ConstantMinuend"); }
        }

        public string Subtrahend {
            get { return GetAttributeAsString("Subtrahend"); }
        }

        public double ConstantSubtrahend {
            get { return GetAttributeAsDouble("ConstantSubtrahend"); }
        }
    }
}
