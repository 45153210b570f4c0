/*
 * Wraps an integer field point: the constructor copies range, value, default and resolution out of
 * the underlying IcsFp as Int64, and ReIntialize swaps in a new IcsFp, refreshes Value and raises
 * the change notifications.
 */
using System;
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    internal class SdpFpInt : SdpFp, ISdpFpInt
    {
        public SdpFpInt(IcsFp icsFp) : base(icsFp)
        {
            // Limits are taken only when Range holds exactly two entries, lower then upper;
            // otherwise MinValue and MaxValue stay 0.
            if (Range != null && Range.Length == 2)
            {
                MinValue = Convert.ToInt64(SdpConvert.ToDecimal(Range[0]));
                MaxValue = Convert.ToInt64(SdpConvert.ToDecimal(Range[1]));
            }

            Int64 Value;

            // Each text is first tested with Int64.TryParse, so text such as "2.5", or empty text,
            // is not converted and leaves the property at its default of 0.
            if (Int64.TryParse(IcsFp.Value, out Value))
                this.Value = Convert.ToInt64(SdpConvert.ToDecimal(IcsFp.Value));

            if (Int64.TryParse(IcsFp.DefaultValue, out Value))
                DefaultValue = Convert.ToInt64(SdpConvert.ToDecimal(IcsFp.DefaultValue));

            if (Int64.TryParse(IcsFp.Resolution, out Value))
                Resolution = Convert.ToInt64(SdpConvert.ToDecimal(IcsFp.Resolution));
        }

        private Int64 _value;
        public Int64 Value 
        {
            get 
            {
                return _value;
            }
            private set 
            {
                // Setting Value always raises PropertyChanged for "Value", even when the number is
                // unchanged.
                _value = value;
                NotifyPropertyChanged("Value");
            }
        }

        public Int64 MinValue { get; private set; }

        public Int64 MaxValue { get; private set; }

        public Int64 DefaultValue { get; set; }

        public Int64 Resolution { get; set; }

        public override string ToString()
        {
            return string.Format("SdpFp{0}: {1} '{2}' Value: {3}", Type, Property.Resource.NamePresentation, IcsFp.Name, Value);
        }

        internal override void Intialize()
        {
        }

        public override void ReIntialize(IcsFp icsFp)
        {
            IcsFp = icsFp;
            // As in the constructor, Value is replaced only when the new value parses as a whole
            // Int64.
            Int64 newValue;
            if (Int64.TryParse(IcsFp.Value, out newValue))
                Value = newValue;
            InvokeReIntializeChanged();
        }
    }
}
