/*
 * Holds a fixed-point vector parameter as decimal arrays parsed from the comma-separated strings
 * of an IcsFp. The constructor fills the current values, optional defaults, per-element minimum
 * and maximum from the flat range list, and the resolution with its derived decimal places.
 * ReIntialize later refreshes only the current values from a new IcsFp and raises the reinitialize
 * notification.
 */
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.LogHandler;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    public class SdpFpDecimalVector : SdpFpVector, ISdpFpDecimalVector
    {
        private decimal[] _values;

        public SdpFpDecimalVector(IcsFp icsFp)
            : base(icsFp)
        {
            var s = GetValues();
            Values = s;
            Dimension = Values.Length;

            if (!string.IsNullOrEmpty(IcsFp.DefaultValue))
            {
                var sa = IcsFp.DefaultValue.Split(',');
                DefaultValues = new decimal[sa.Length];
                for (int i = 0; i < sa.Length; i++)
                {
                    DefaultValues[i] = SdpConvert.ToDecimal(sa[i]);
                }
                HasDefaultValue = true;
            }

            // Range is a flat list of min/max pairs, so it matches only when it has two entries
            // per value. For example, two values need four range entries, read as min0, max0,
            // min1, max1. Otherwise MinValues and MaxValues stay null and only a log entry is
            // written.
            if ( Range != null && s.Length == Range.Length / 2)
            {
                MinValues = new decimal[Range.Length / 2];
                MaxValues = new decimal[Range.Length / 2];

                var j = 0;
                for (var i = 0; i < Range.Length; i += 2)
                {
                    MinValues[j] = SdpConvert.ToDecimal(Range[i]);
                    MaxValues[j] = SdpConvert.ToDecimal(Range[i + 1]);
                    j++;
                }
            }
            else
            {
                Log.WriteInfoLogEvent("FP with " + icsFp.Name + " has no or wrong Range");
            }

            Resolution = SdpConvert.ToDecimal(IcsFp.Resolution);
            DecimalPlaces = CalculateDecimalPlaces(Resolution);
        }

        /// <summary>
        /// Gets the Values from this FP
        /// </summary>
        private decimal[] GetValues()
        {
            // Spaces are stripped before splitting, so "1.5, 2" yields the two values 1.5 and 2,
            // each converted through SdpConvert.ToDecimal.
            var s = IcsFp.Value.Replace(" ", "");

            var split = s.Split(',');
            var values = new decimal[split.Length];
            for (var i = 0; i < split.Length; i++)
                values[i] = SdpConvert.ToDecimal(split[i]);
            return values;
        }
		
        #region ISdpFpDecimalVector

        // The Variable Values 
        public decimal[] Values
        {
            get { return _values; }
            private set
            {
                _values = value;
                NotifyPropertyChanged("Values");
            }
        }

        public decimal[] MinValues { get; private set; }

        public decimal[] MaxValues { get; private set; }

        public decimal[] DefaultValues { get; private set; }

        public decimal Resolution { get; set; }

        #endregion

        public long DecimalPlaces { get; private set; }

        public override string ToString()
        {
            return string.Format("SdpFp{0}: {1} '{2}' Value: {3}", Type, Property.Resource.NamePresentation, IcsFp.Name, Values); ;
        }

        internal override void Intialize()
        {
        }

        /// <summary>
        /// Replaces the source IcsFp and Values but keeps the defaults, ranges, resolution and
        /// Dimension set by the constructor.
        /// </summary>
        public override void ReIntialize(IcsFp icsFp)
        {
            IcsFp = icsFp;
            Values = GetValues();
            InvokeReIntializeChanged();
        }
    }
}
