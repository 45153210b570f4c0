/*
 * Holds the current value, the limits and the edited new value of one integer vector point.
 * Editing NewValue marks the point Changed or Unchanged against Value; confirming makes the new
 * value current, and Revert discards the edit.
 */
using System;
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// One editable point of an int vector; the int counterpart of SdpFpDecimalVector.
    /// </summary>
    internal class SdpFpIntVector : SdpFp, ISdpFpVector
    {
        private long _newValue;

        public event EventHandler NewValueChanged;

        public SdpFpIntVector(ISdpFp enterprise) : base(enterprise)
        {
        }

        public long NewValue
        {
            get { return _newValue; }
            set
            {
                _newValue = value;
                // Example: with Value 5, setting NewValue to 7 gives Changed, and setting it back
                // to 5 gives Unchanged. The event fires even when the value does not change.
                PropertyStatus = Value == _newValue ? PropertyStatus.Unchanged : PropertyStatus.Changed;

                if (NewValueChanged != null)
                {
                    NewValueChanged(this, new EventArgs());
                }
            }
        }

        public long Value { get; internal set; }

        public long MinValue { get; internal set; }

        public long MaxValue { get; internal set; }

        public long DefaultValue { get; internal set; }

        public long Resolution { get; internal set; }

        public long DecimalPlaces { get; internal set; }

        public override void SetValue()
        {
        }

        public override void SetPropertyStatus()
        {
            // Only a changed point is confirmed: its status ends as Programmed and Value takes the
            // new value, for example 7.
            if (PropertyStatus == PropertyStatus.Changed)
            {
                PropertyStatus = PropertyStatus.Unchanged;
                PropertyStatus = PropertyStatus.Programmed;

                Value = _newValue;
            }
        }

        public override void Revert()
        {
            // Goes through the setter, so the status returns to Unchanged and NewValueChanged is
            // raised.
            NewValue = Value;
        }

        public string GetCurrentValue()
        {
            return NewValue.ToString(NumInfo);
        }
    }
}
