namespace Ixrano.Sdp.Ecu.Resource
{
    using System.Collections.Generic;
    using Ecu.Facade.Resource;
    using ResourceFramework;

    #region Using directives

    #endregion

    /// <summary>
    /// Class VectorElement will contain the information for one operational data element.
    /// </summary>
    internal class VectorElement : OperationalDataElement, IVectorElement
    {
        /// <summary>
        /// Resource file holding all information.
        /// </summary>
        private readonly IPLC _plc;

        /// <summary>
        /// Recommended interval information.
        /// </summary>
        private IRecommendedInterval _recommendedInterval;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="plc">The resource to load the information from (cannot be own resource below PLC) never null.</param>
        public VectorElement(IPLC plc)
            : base(plc)
        {
            _plc = plc;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="plc">The resource to load the information from (not the vector element PLC but the parent) never null.</param>
        /// <param name="vectorIndex">The index that the element takes in the vector.</param>
        public VectorElement(IPLC plc, int vectorIndex)
            : base(plc)
        {
            _plc = plc;
            // This element reads its limits from the parent variable, so every indexed element
            // shares the same Min, Max and Resolution.
            VectorIndex = vectorIndex;
        }

        /// {@inheritDoc}
        public double Resolution
        {
            get
            {
                // NaN stays as the result when the attribute is absent, and a NaN bound makes
                // range checks fail.
                double resolution = double.NaN;
                _plc.GetAttribute("Resolution", ref resolution);
                return resolution;
            }
        }

        /// {@inheritDoc}
        public double MinValue
        {
            get
            {
                double minValue = double.NaN;
                _plc.GetAttribute("MinValue", ref minValue);
                return minValue;
            }
        }

        /// {@inheritDoc}
        public double MaxValue
        {
            get
            {
                double maxValue = double.NaN;
                _plc.GetAttribute("MaxValue", ref maxValue);
                return maxValue;
            }
        }

        /// {@inheritDoc}
        public IRecommendedInterval RecommendedInterval
        {
            get
            {
                if (_recommendedInterval != null)
                {
                    return _recommendedInterval;
                }

                List<IPLC> children = _plc.Children;

                // With several RecommendedInterval children, the last one wins. With none, null is
                // returned and the lookup runs again on the next call.
                foreach (IPLC child in children)
                {
                    if (child.Type == "RecommendedInterval")
                    {
                        _recommendedInterval = new RecommendedInterval(child);
                    }
                }

                return _recommendedInterval;
            }
        }
    }
}
