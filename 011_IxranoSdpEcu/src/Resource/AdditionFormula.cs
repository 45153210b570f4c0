namespace Ixrano.Sdp.Ecu.Resource
{
    using System.Collections.Generic;

    using Ixrano.Sdp.Ecu.Facade.Resource;
    using Ixrano.Sdp.ResourceFramework;

    /// <summary>
    /// Represents a formula with additions of raw values.
    /// </summary>
    /// <remarks> Created 2012-06-22 </remarks>
    internal class AdditionFormula : Formula, IAdditionFormula
    {
        /// <summary>
        /// Local storage for the terms of the formula.
        /// </summary>
        private List<string> _terms;

        /// <summary>
        /// Local storage for the constant terms of the formula.
        /// </summary>
        private List<double> _constantTerms;

        /// <summary>
        /// PLC container object as a source of the formula.
        /// </summary>
        private readonly IPLC _plc;

        /// <summary>
        /// Initializes a new instance of the AdditionFormula class
        /// </summary>
        /// <param name="plc">
        /// PLC container object as a source of the formula.
        /// </param>
        /// <remarks> Created 2012-06-22 </remarks>
        public AdditionFormula(IPLC plc)
            : base(plc)
        {
            // A second reference to the same PLC is kept because the base field is private.
            _plc = plc;
        }

        /// <summary>
        /// Gets the type of the formula.
        /// </summary>
        /// <value>The type of the formula.</value>
        /// <remarks> Created 2012-06-22 </remarks>
        public override FormulaType Type
        {
            get { return FormulaType.Addition; }
        }

        /// <summary>
        /// Gets collection with terms of the formula.
        /// </summary>
        /// <value>The terms of the formula.</value>
        /// <remarks> Created 2012-06-22 </remarks>
        public ICollection<string> Terms
        {
            get
            {
                // The list is built once and cached, so later changes to the PLC attributes do not
                // show up.
                if (_terms != null)
                {
                    return _terms;
                }

                _terms = new List<string>();

                var attributes = _plc.Attributes;

                foreach (var plcAttribute in attributes)
                {
                    if (plcAttribute.Name != "Term")
                    {
                        continue;
                    }

                    // One entry is added for each attribute named "Term", in the order they come,
                    // and duplicates are kept.
                    _terms.Add(plcAttribute.ToString());
                }

                return _terms;
            }
        }

        /// <summary>
        /// Gets collection with constant terms of the formula.
        /// </summary>
        /// <value>The constant terms of the formula.</value>
        /// <remarks> Created 2012-06-22 </remarks>
        public ICollection<double> ConstantTerms
        {
            get
            {
                if (_constantTerms != null)
                {
                    return _constantTerms;
                }

                _constantTerms = new List<double>();

                var attributes = _plc.Attributes;

                foreach (var plcAttribute in attributes)
                {
                    if (plcAttribute.Name != "ConstantTerm")
                    {
                        continue;
                    }

                    // The value is read from each "ConstantTerm" attribute itself.
                    double val = plcAttribute.ToDouble() ?? double.NaN;

                    // NaN means the value was not read, and it is dropped.
                    if (!double.IsNaN(val))
                    {
                        _constantTerms.Add(val);
                    }
                }

                return _constantTerms;
            }
        }
    }
}
