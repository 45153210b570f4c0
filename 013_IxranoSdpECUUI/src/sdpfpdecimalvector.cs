using System;
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.ECU.UI
{
    internal class SdpFpDecimalVector : SdpFp, ISdpFpVector
    {
        private decimal _newValue;

        public event EventHandler NewValueChanged;

        public SdpFpDecimalVector(ISdpFp enterprise) : base(enterprise)
        {
        }

        public decimal NewValue
        {
            get
            {
                return _newValue;
            }

            set
            {
                _newValue = value;
                // An edit equal to the stored value returns the status to Unchanged; any difference marks
                // it Changed.
                if (Value == _newValue)
                {
                    PropertyStatus = PropertyStatus.Unchanged;
                }
                else
                {
                    PropertyStatus = PropertyStatus.Changed;
                }

                if (NewValueChanged != null)
                {
                    NewValueChanged(this, new EventArgs());
                }
            }
        }

        public decimal Value
        {
            get;
            internal set;
        }

        public decimal MinValue
        {
            get;
            internal set;
        }

        public decimal MaxValue
        {
            get;
            internal set;
        }

        public decimal DefaultValue
        {
            get;
            internal set;
        }

        public decimal Resolution
        {
            get;
            internal set;
        }

        public long DecimalPlaces
        {
            get;
            internal set;
        }

        /// <summary>
        /// True when Value carries digits beyond DecimalPlaces, comparing a 5-place rounding to the
        /// allowed rounding; for example 1.2345 with 2 places gives 1.2345 against 1.23, so true.
        /// </summary>
        public bool IsValueOutOfPrecision
        {
            get
            {
                // Digits beyond the fifth place are ignored, and DecimalPlaces above 28 makes
                // Math.Round throw.
                return Math.Round(Value, 5, MidpointRounding.ToEven) !=
                    Math.Round(Value, (int)DecimalPlaces, MidpointRounding.ToEven);
            }
        }

        public override void SetValue()
        {
            //Null Impl...
        }

        public override void SetPropertyStatus()
        {
            if (PropertyStatus == PropertyStatus.Changed)
            {
                // As with the enum, Unchanged then Programmed so listeners see both transitions; the edit is
                // then adopted as Value locally, since SetValue sends nothing.
                PropertyStatus = PropertyStatus.Unchanged;
                PropertyStatus = PropertyStatus.Programmed;

                Value = _newValue;
            }
        }

        public override void Revert()
        {
            // Goes through the NewValue setter so the status resets to Unchanged and NewValueChanged
            // fires.
            NewValue = Value;
        }

        #region ISdpFpVector Members

        public string GetCurrentValue()
        {
            return NewValue.ToString(NumInfo);
        }

        #endregion
    }
}
