/*
 * Holds a pending edit of an integer parameter that may instead hold a named extra value, where
 * IsChecked true selects the extra value. Each assignment to IsChecked or NewValue recomputes
 * PropertyStatus and CurrentValue, and when Changed, SetValue writes either the enterprise's extra
 * value or CurrentValue. SetPropertyStatus moves Changed to Programmed, and Revert reloads all
 * three edit values from the enterprise.
 */
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.ECU.UI
{
   internal class SdpFpIntExtraEnum:SdpFp
    {
        private bool _isChecked;
        private long _newValue;
        
        public SdpFpIntExtraEnum(ISdpFp enterprise)
             :base(enterprise)
        {
            // The fields are filled before IsChecked is assigned, because that setter computes the
            // status and CurrentValue from them.
            _newValue = ((ISdpFpIntExtraEnum)Enterprise).Value;
            NewExtraValue = ((ISdpFpIntExtraEnum)Enterprise).ExtraValue.NamePresentation;
            IsChecked = !((ISdpFpIntExtraEnum)this.Enterprise).IsValue;
            if (((ISdpFpIntExtraEnum)this.Enterprise).DefaultExtraValue != null)
            {
                IsExtraValueDefault = true;
            }
        }

        public long DecimalPlaces
        {
            get { return 0; }
        }

        public string CurrentValue
        {
            get;
            internal set;
        }  

        public bool IsExtraValueDefault
        {
            get;
            private set;
        }

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                UpdatePropertyStatus();
            }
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
                UpdatePropertyStatus();
            }
        }

        /// <summary>
        /// Assigning it does not update the status or CurrentValue; it takes effect at the next
        /// IsChecked or NewValue change.
        /// </summary>
        public string NewExtraValue
        {
            get;
            set;
        }

        /// <summary>
        /// Status rules: checked while the parameter holds a number is Changed; checked while it
        /// already holds an extra value is Unchanged, whatever its name; unchecked while it holds
        /// an extra value is Changed; unchecked while it holds a number compares values, e.g.
        /// stored 5 with NewValue 5 is Unchanged and with 7 is Changed.
        /// </summary>
        private void UpdatePropertyStatus()
        {
            ISdpFpIntExtraEnum enterpriseFp = (ISdpFpIntExtraEnum)this.Enterprise;
            if (_isChecked)
            {
                    if (enterpriseFp.IsValue)
                    {
                        PropertyStatus = PropertyStatus.Changed;
                    }
                    else
                    {
                        PropertyStatus = PropertyStatus.Unchanged;
                    }

                CurrentValue = NewExtraValue;
                return;
            }

            if (!_isChecked)
            {
                
                    if (enterpriseFp.IsValue)
                    {
                        if (enterpriseFp.Value == _newValue)
                        {
                            PropertyStatus = PropertyStatus.Unchanged;
                        }
                        else
                        {
                            PropertyStatus = PropertyStatus.Changed;
                        }
                    }
                    else
                    {
                        PropertyStatus = PropertyStatus.Changed;
                    }

                CurrentValue = NewValue.ToString();
            }
        }

        public override void SetValue()
        {
            if (this.PropertyStatus == PropertyStatus.Changed)
            {
                // When checked, the enterprise's ExtraValueFromScomm is written rather than the
                // presentation name held in CurrentValue.
                this.Enterprise.SetValue(IsChecked ? ((ISdpFpIntExtraEnum)this.Enterprise).ExtraValueFromScomm : this.CurrentValue);
            }
        }

        public override void SetPropertyStatus()
        {
            if (this.PropertyStatus == PropertyStatus.Changed)
            {
                this.PropertyStatus = PropertyStatus.Unchanged;
                this.PropertyStatus = PropertyStatus.Programmed;
            }
        }

        public override void Revert()
        {
            ISdpFpIntExtraEnum enterpriseFp = (ISdpFpIntExtraEnum)this.Enterprise;

            // NewExtraValue is restored first so that the setters below build CurrentValue from
            // it; the IsChecked assignment comes last and sets the final status.
            this.NewExtraValue = enterpriseFp.ExtraValue.NamePresentation;
            this.NewValue = enterpriseFp.Value;
            this.IsChecked = !enterpriseFp.IsValue;
        }
    }
}
