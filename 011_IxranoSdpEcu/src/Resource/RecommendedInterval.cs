using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Ecu.Resource
{
    /// <summary>
    /// Holds recommended interval information.
    /// </summary>
    public class RecommendedInterval : IRecommendedInterval
    {
        /// <summary>
        /// Both bounds are read from the PLC object on every access; nothing is cached here.
        /// </summary>
        private readonly IPLC _plc;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecommendedInterval"/> class.
        /// </summary>
        /// <param name="plc">The PLC object.</param>
        public RecommendedInterval(IPLC plc)
        {
            this._plc = plc;
        }

        /// <summary>
        /// Gets minimum recommended value.
        /// </summary>
        public double MinValue
        {
            get
            {
                double minValue = double.NaN;
                this._plc.GetAttribute("MinValue", out minValue);
                return minValue;
            }
        }

        /// <summary>
        /// Gets maximum recommended value.
        /// </summary>
        public double MaxValue
        {
            get
            {
                double maxValue = double.NaN;
                this._plc.GetAttribute("MaxValue", out maxValue);
                return maxValue;
            }
        }
    }
}
