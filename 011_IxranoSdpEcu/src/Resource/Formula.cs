namespace Ixrano.Sdp.Ecu.Resource
{
    using Ixrano.Sdp.Ecu.Facade.Resource;
    using Ixrano.Sdp.ResourceFramework;

    /// <summary>
    /// Represents the base class for all formulas.
    /// </summary>
    /// <remarks> Created 2012-06-22 </remarks>
    public abstract class Formula : IFormula
    {
        /// <summary>
        /// The PLC container object of the formula.
        /// </summary>
        private IPLC _plc;

        /// <summary>
        /// Gets the type of the formula.
        /// </summary>
        /// <value>The type of the formula.</value>
        /// <remarks> Created 2012-06-22 </remarks>
        public abstract FormulaType Type { get; }

        /// <summary>
        /// Initializes a new instance of the Formula class
        /// </summary>
        /// <param name="plc">
        /// PLC container object as a source of the formula.
        /// </param>
        /// <remarks> Created 2012-06-22 </remarks>
        protected Formula(IPLC plc)
        {
            _plc = plc;
        }

        /// <summary>
        /// Retrieves the value of an attribute of the source PLC as a string.
        /// </summary>
        /// <param name="name">
        /// Name of the attribute.
        /// </param>
        /// <returns>
        /// Value of the attribute.
        /// </returns>
        /// <remarks> Created 2012-06-22 </remarks>
        protected string GetAttributeAsString(string name)
        {
            // The attribute's ToString gives the text; the attribute must exist.
            string attribute = _plc.GetAttribute(name).ToString();

            return attribute;
        }

        /// <summary>
        /// Retrieves the value of an attribute of the source PLC as a double.
        /// </summary>
        /// <param name="name">
        /// Name of the attribute.
        /// </param>
        /// <returns>
        /// Value of the attribute.
        /// </returns>
        /// <remarks> Created 2012-06-22 </remarks>
        protected double GetAttributeAsDouble(string name)
        {
            // NaN is what callers get if GetAttribute leaves the out value at NaN.
            double expectedValue = double.NaN;

            _plc.GetAttribute(name, out expectedValue);

            return expectedValue;
        }

        /// <summary>
        /// Retrieves the value of an attribute of the source PLC as an int.
        /// </summary>
        /// <param name="name">
        /// Name of the attribute.
        /// </param>
        /// <returns>
        /// Value of the attribute.
        /// </returns>
        /// <remarks> Created 2012-06-22 </remarks>
        protected int GetAttributeAsInt(string name)
        {
            // A value that does not convert gives 0.
            long? num = _plc.GetAttribute(name).ToLong();

            if (num.HasValue)
            {
                // A long outside the int range is cut to its low 32 bits, not clamped.
                return (int)num.Value;
            }
            else
            {
                return 0;
            }
        }
    }
}
