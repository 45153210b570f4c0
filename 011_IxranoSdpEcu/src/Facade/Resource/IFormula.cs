using System;

namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    /// <summary>
    /// Each computed element has a formula (returned by the <code>Formula</code> property of <code>IComputedElement</code>).
    /// The formula represents how to compute the value of the computed element.
    /// </summary>
    public interface IFormula
    {
        /// <summary>
        /// Gets the type of the formula. This could be used to determine which interface to query for the actual formula.
        /// <seealso cref="IDivisionFormula"/>
        /// <seealso cref="IMultiplicationFormula"/>
        /// <seealso cref="IAdditionFormula"/>
        /// <seealso cref="ISubtractionFormula"/>
        /// </summary>
        FormulaType Type { get; }
    }

    /// <summary>
    /// Determines the type of the formula.
    /// </summary>
    public enum FormulaType
    {
        /// <summary>
        /// The members of IFormula.Type, each paired with the interface of the same name to query
        /// for the terms.
        /// </summary>
        Division,
        Multiplication,
        Addition,
        Subtraction,
        /// <summary>
        /// No formula interface matches this type, so callers should not cast to any of the four.
        /// </summary>
        None
    }
}
