/*
 * Works out one numeric value for an operational data element from a formula described by child
 * nodes of its PLC object. The constructor picks the formula from the children's Type names,
 * falling back to NoFormula. Compute reads the needed scalars from the server's operational data
 * handling, combines them and caches the result that Result returns. The result stays NaN until a
 * Compute call succeeds, and once it holds a number, later Compute calls do nothing.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Ecu.Resource
{
    internal class ComputedElement : OperationalDataElement, IComputedElement
    {
        private readonly IPLC _plc;
        private double _computedValue = double.NaN;

        /// <summary>
        /// Initializes a new instance of the ComputedElement class.
        /// </summary>
        /// <param name="plc">The server element.</param>
        public ComputedElement(IPLC plc) : base(plc)
        {
            this._plc = plc;

            var children = this._plc.Children;
            // Children whose Type is not one of the four formula names are ignored; if more than
            // one matches, the last one found is used.
            foreach (var iplc in children)
            {
                switch (iplc.Type)
                {
                    case "DivisionFormula":
                        this._formula = new DivisionFormula(iplc);
                        break;

                    case "MultiplicationFormula":
                        this._formula = new MultiplicationFormula(iplc);
                        break;

                    case "AdditionFormula":
                        this._formula = new AdditionFormula(iplc);
                        break;

                    case "SubtractionFormula":
                        this._formula = new SubtractionFormula(iplc);
                        break;
                }
            }

            // With no formula child, the element just picks one sample out of its parent vector,
            // as the None case in Compute shows.
            if (this._formula == null)
            {
                this._formula = new NoFormula(plc);
            }
        }

        /// <summary>
        /// Computes the sample.
        /// </summary>
        /// <param name="sdpServer">The server that holds the operational data.</param>
        public void Compute(ISdpServer sdpServer)
        {
            // Acts as a cache: only a NaN value is recomputed, so a case that leaves NaN, such as
            // a vector index past the samples, is retried on the next call, while a number, once
            // set, is never recomputed.
            if (!double.IsNaN(this._computedValue))
            {
                return;
            }

            double value;
            switch (this._formula.Type)
            {
                case FormulaType.Division:
                    // The as-casts cover a formula whose Type does not match its class; in that
                    // case Compute returns and Result stays NaN.
                    var divisionFormula = this._formula as DivisionFormula;
                    if (divisionFormula == null)
                    {
                        return;
                    }

                    // A constant is used unless it is NaN; otherwise the named variable's scalar
                    // is read, which is NaN when the variable is missing, not one-dimensional or
                    // has no samples. Example: ConstantDivident NaN with Divident naming a
                    // variable whose sample is 10, and ConstantDivisor 4, gives 10 / 4 = 2.5.
                    double divident = !double.IsNaN(divisionFormula.ConstantDivident) ?
                        divisionFormula.ConstantDivident :
                        sdpServer.OperationalDataHandling.GetScalarValue(divisionFormula.Divident);

                    double divisor = !double.IsNaN(divisionFormula.ConstantDivisor) ?
                        divisionFormula.ConstantDivisor :
                        sdpServer.OperationalDataHandling.GetScalarValue(divisionFormula.Divisor);

                    // Zero is checked before NaN, so a zero divisor throws DivideByZeroException
                    // even when the dividend is NaN.
                    if (divisor == 0)
                    {
                        throw new DivideByZeroException(
                            "Failed to compute formula in ComputedElement, divisor = 0: " + this.Name + Environment.NewLine);
                    }

                    if (double.IsNaN(divisor) || double.IsNaN(divident))
                    {
                        throw new ArgumentException(
                            "Failed to compute formula in ComputedElement " + this.Name + Environment.NewLine);
                    }

                    this._computedValue = divident / divisor;
                    break;

                case FormulaType.Multiplication:
                    var multFormula = this._formula as MultiplicationFormula;
                    if (multFormula == null)
                    {
                        return;
                    }

                    List<double> factors = new List<double>();

                    // Factors whose variable gives NaN are left out rather than rejected, so only
                    // NaN constants reach the throw below. Example: variable factors A = 2 and B
                    // missing, with constant factor 3, gives 2 * 3 = 6.
                    foreach (var f in multFormula.Factors)
                    {
                        value = sdpServer.OperationalDataHandling.GetScalarValue(f);
                        if (!double.IsNaN(value))
                        {
                            factors.Add(value);
                        }
                    }

                    foreach (var d in multFormula.ConstantFactors)
                    {
                        value = d;
                        factors.Add(value);
                    }

                    // Starting at 1 means a formula with no usable factors yields 1.
                    this._computedValue = 1;

                    foreach (var d in factors)
                    {
                        value = d;
                        if (double.IsNaN(value))
                        {
                            throw new ArgumentException(
                                "Failed to compute formula in ComputedElement " + this.Name + Environment.NewLine);
                        }

                        this._computedValue *= value;
                    }
                    break;

                case FormulaType.Addition:
                    var addFormula = this._formula as AdditionFormula;
                    if (addFormula == null)
                    {
                        return;
                    }

                    List<double> terms = new List<double>();

                    foreach (var t in addFormula.Terms)
                    {
                        // A term that parses as a number (double.TryParse, current culture) is
                        // used directly; otherwise it is read as a variable name, and a NaN from
                        // that lookup is kept and makes the loop below throw. Example: terms "5"
                        // and A = 2 with constant term 1 gives 0 + 5 + 2 + 1 = 8.
                        if (!double.TryParse(t, out value))
                        {
                            value = sdpServer.OperationalDataHandling.GetScalarValue(t);
                        }

                        terms.Add(value);
                    }

                    foreach (var d in addFormula.ConstantTerms)
                    {
                        value = d;
                        terms.Add(value);
                    }

                    // Starting at 0 means a formula with no terms yields 0.
                    this._computedValue = 0;

                    foreach (var d in terms)
                    {
                        value = d;
                        if (double.IsNaN(value))
                        {
                            throw new ArgumentException(
                                "Failed to compute formula in ComputedElement " + this.Name + Environment.NewLine);
                        }

                        this._computedValue += value;
                    }
                    break;

                case FormulaType.Subtraction:
                    var subFormula = this._formula as SubtractionFormula;
                    if (subFormula == null)
                    {
                        return;
                    }

                    // Same constant-or-variable choice as for division, but with no zero check; a
                    // NaN on either side throws.
                    double minuend = !double.IsNaN(subFormula.ConstantMinuend) ?
                        subFormula.ConstantMinuend :
                        sdpServer.OperationalDataHandling.GetScalarValue(subFormula.Minuend);

                    double subtrahend = !double.IsNaN(subFormula.ConstantSubtrahend) ?
                        subFormula.ConstantSubtrahend :
                        sdpServer.OperationalDataHandling.GetScalarValue(subFormula.Subtrahend);

                    if (double.IsNaN(minuend) || double.IsNaN(subtrahend))
                    {
                        throw new ArgumentException(
                            "Failed to compute formula in ComputedElement " + this.Name + Environment.NewLine);
                    }

                    this._computedValue = minuend - subtrahend;
                    break;

                case FormulaType.None:
                    // With no ParentName the method returns and Result stays NaN; ParentName is
                    // only set from outside this class.
                    if (string.IsNullOrEmpty(ParentName))
                    {
                        return;
                    }

                    var vector = sdpServer.OperationalDataHandling.GetOperationalDataVariable(ParentName);
                    if (vector == null)
                    {
                        throw new ArgumentException(
                                "Failed to retreive sample for individually specified VectorElement " + this.Name + Environment.NewLine);
                    }

                    // An index past the last sample leaves the value NaN without an error, unlike
                    // a missing variable, which throws.
                    if (vector.Samples.Count > this.VectorIndex)
                    {
                        this._computedValue = vector.Samples[this.VectorIndex];
                    }

                    break;


                default:
                    // Any formula type other than the five handled above throws here.
                    throw new ArgumentNullException();
            }
        }

        private IFormula _formula;

        /// <summary>
        /// Replacing the formula does not reset a result already computed, so Result keeps the old
        /// value.
        /// </summary>
        public IFormula Formula
        {
            get
            {
                return this._formula;
            }
            set
            {
                this._formula = value;
            }
        }

        public string ParentName
        {
            get;
            set;
        }

        public double Result
        {
            get
            {
                return this._computedValue;
            }
        }
    }
}
