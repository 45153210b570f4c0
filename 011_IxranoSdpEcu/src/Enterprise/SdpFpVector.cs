/*
 * Vector parameters: the abstract base adds a dimension and a default-value flag, and
 * SdpFpIntVector parses the comma-separated value, default value and range of its IcsFp into long
 * arrays once, in its constructor.
 */
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Ecu.Enterprise
{
   
    public abstract class SdpFpVector : SdpFp , ISdpFpVector
    {
        public SdpFpVector(IcsFp icsFp)
            : base(icsFp)
        {

        }
        public int Dimension { get; set; }
        public bool HasDefaultValue { get; protected set; }
    }

    public class SdpFpIntVector : SdpFpVector, ISdpFpIntVector
    {

        public SdpFpIntVector(IcsFp icsFp)
            : base(icsFp)
        {
            // Spaces are removed before the split: "1, 2, 3" gives Values [1, 2, 3] and Dimension
            // 3. Any item that is not an integer makes the constructor throw.
            string valueStr = IcsFp.Value.Replace(" ", "");
            var values = valueStr.Split(',');
            Values = new long[values.Length];
            Dimension = values.Length;
            for (int i = 0; i < values.Length; ++i)
            {
                Values[i] = System.Convert.ToInt64(values[i]);
            }

            if (!string.IsNullOrEmpty(IcsFp.DefaultValue))
            {
                var defaultValues = IcsFp.DefaultValue.Split(',');
                DefaultValues = new long[defaultValues.Length];
                for (int i = 0; i < defaultValues.Length; ++i)
                {
                    DefaultValues[i] = System.Convert.ToInt64(defaultValues[i]);
                }
                HasDefaultValue = true;
            }

            // Range holds minimum and maximum interleaved, so it needs two entries per value:
            // Range {"0","10","-5","5"} with two values gives MinValues [0, -5] and MaxValues [10,
            // 5]. Otherwise both stay null and an info line is logged.
            if (Range != null && values.Length == Range.Length / 2)
            {
                // MinValues and MaxValues are only set if valueStr was able to build an array with
                // the same size as Range
                MinValues = new long[Range.Length / 2];
                MaxValues = new long[Range.Length / 2];
                int j = 0;
                for (int i = 0; i < Range.Length; i += 2)
                {
                    MinValues[j] = System.Convert.ToInt64(Range[i]);
                    MaxValues[j] = System.Convert.ToInt64(Range[i + 1]);
                    ++j;
                }
            }
            else
            {
                LogHandler.Log.WriteInfoLogEvent("FP with " + icsFp.Name+ " has no or wrong Range");
            }

            Resolution = System.Convert.ToInt64(IcsFp.Resolution);
        }

        public long[] Values { get; private set; }
        public long[] MinValues { get; private set; }
        public long[] MaxValues { get; private set; }
        public long[] DefaultValues { get; private set; }
        public long Resolution { get; set; }
        /// <summary>
        /// Returns a string representation of this SdpFp.
        /// </summary>
        public override string ToString()
        {
            return string.Format("SdpFp{0}: {1} '{2}' Value: {3}", Type, Property.Resource.NamePresentation, IcsFp.Name, Values);
        }

        internal override void Intialize() { }

        public override void ReIntialize(IcsFp icsFp)
        {
            // Only the wrapped IcsFp is replaced; the arrays parsed in the constructor keep their
            // old contents. Subscribers of ReIntializeChanged are notified.
            IcsFp = icsFp;
            InvokeReIntializeChanged();
        }

    }
}
