/*
 * Holds a pending edit of an integer parameter: NewValue starts at the parameter's current value,
 * and each assignment marks the status Changed when it differs and Unchanged when it matches.
 * SetValue writes the pending value as decimal text only when Changed, SetPropertyStatus then
 * moves Changed to Programmed, and Revert puts the current value back through the setter.
 */
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.ECU.UI
{
    internal class SdpFpInt : SdpFp
    {
        private long _newValue;

        public SdpFpInt(ISdpFp enterprise)
            : base(enterprise)
        {
            _newValue = ((ISdpFpInt)this.Enterprise).Value;
        }

        public long DecimalPlaces
        {
            get { return 0; }
        }

        public long NewValue
        {
            get 
            {
                return _newValue;
            }
            set 
            {
                _newValue = value;
                if (((ISdpFpInt)this.Enterprise).Value == _newValue)
                {
                    PropertyStatus = PropertyStatus.Unchanged;
                }
                else
                {
                    PropertyStatus = PropertyStatus.Changed;
                }
            }
            
        }

        public override void SetValue()
        {
            if (this.PropertyStatus == PropertyStatus.Changed)
            {
                this.Enterprise.SetValue(NewValue.ToString());
            }
        }

        public override void SetPropertyStatus()
        {
            if (this.PropertyStatus == PropertyStatus.Changed)
            {
                this.PropertyStatus = PropertyStatus.Unchanged;
                // The status passes through Unchanged before Programmed, and only from Changed;
                // any other status is left as it is.
                this.PropertyStatus = PropertyStatus.Programmed;
            }
        }

        public override void Revert()
        {
            // Goes through the setter so the status returns to Unchanged.
            NewValue = ((ISdpFpInt)this.Enterprise).Value;
        }
    }
}
