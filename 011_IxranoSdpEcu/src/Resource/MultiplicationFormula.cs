/*
 * Presents a multiplication formula whose operands come from the attributes of an IPLC node: named
 * factors as strings and constant factors as doubles. Both lists are built on first access and
 * then cached, even when empty, so later changes to the node are not seen.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Ecu.Resource
{
    internal class MultiplicationFormula : Formula, IMultiplicationFormula
    {
        private readonly IPLC _plc;
        private List<string> _factors;
        private  List<double> _constantFactors;

        public MultiplicationFormula(IPLC plc) : base(plc)
        {
            _plc = plc;
        }

        public override FormulaType Type
        {
            get { return FormulaType.Multiplication; }
        }

        public ICollection<string> Factors
        {
            get
            {
                if (_factors != null)
                    return _factors;

                _factors = new List<string>();
                var atributes = _plc.Attributes;
                foreach (var atribute in atributes)
                {
                    if (atribute.Name == "Factor")
                    {
                        // Every attribute named Factor is added in its string form, duplicates
                        // included.
                        _factors.Add(atribute.ToString());
                    }
                }
                return _factors;
            }
        }

        public ICollection<double> ConstantFactors
        {
            get
            {
                if (_constantFactors == null)
                {
                    _constantFactors = new List<double>();
                    foreach (var atribute in _plc.Attributes)
                    {
                        if (atribute.Name != "ConstantFactor")
                            continue;

                        // Every ConstantFactor attribute is read from its own value, so repeated
                        // attributes each yield their own factor.
                        var f = atribute.ToDouble() ?? double.NaN;
                        // An attribute whose conversion gives null becomes NaN and is dropped, as
                        // is one that converts to NaN itself. The list therefore holds only
                        // numeric values; for example, attributes converting to 2, null and 0.5
                        // give the list 2, 0.5.
                        if (!double.IsNaN(f))
                        {
                            _constantFactors.Add(f);
                        }
                    }
                }
                return _constantFactors;
            }
        }
    }
}
