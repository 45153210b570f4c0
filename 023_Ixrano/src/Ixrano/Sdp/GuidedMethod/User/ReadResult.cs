using System.Collections.Generic;
using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.User
{
    /// <summary>
    /// One read result of a step: the specific service read and its value, or, for a sorted
    /// result, the measured values of each group.
    /// </summary>
    public class ReadResult
    {
        public ReadResult(ISpecificService resultInfo)
        {
            ResultInfo = resultInfo;
            GroupByIndexList = new Dictionary<long, int>();
            NamePresentationList = new Dictionary<long, string>();
            MeasuredValues = new List<double>();
            MeasuredUnits = new List<string>();
        }

        public ISpecificService ResultInfo { get; private set; }

        public double Value { get; set; }

        public string UnitNamePresentation { get; set; }

        /// <summary>Group key to its index in the measured values.</summary>
        public Dictionary<long, int> GroupByIndexList { get; private set; }

        /// <summary>Group key to the name shown for the group.</summary>
        public Dictionary<long, string> NamePresentationList { get; private set; }

        public List<double> MeasuredValues { get; private set; }

        public List<string> MeasuredUnits { get; private set; }
    }
}
