using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Wrapper class for specification settings of type enum decimal.
    /// </summary>
    internal class SdpFpDecimalExtraEnum : SdpFp
    {
        private bool _isChecked;

        private decimal _newValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="SdpFpDecimalExtraEnum"/> class.
        /// </summary>
        /// <param name="enterprise">The enterprise object.</param>
        public SdpFpDecimalExtraEnum(ISdpFp enterprise) : base(enterprise)
        {
            // The field is written directly, and NewExtraValue is set before IsChecked, because
            // the IsChecked setter runs UpdatePropertyStatus, which reads both. After construction
            // the status is Unchanged and CurrentValue is filled.
            _newValue = ((ISdpFpDecimalExtraEnum)Enterprise).Value;
            NewExtraValue = ((ISdpFpDecimalExtraEnum)Enterprise).ExtraValue.NamePresentation;
            IsChecked = !((ISdpFpExtraValue)Enterprise).IsValue;

            // Stays false when the enterprise has no default extra value.
            if (((ISdpFpDecimalExtraEnum)Enterprise).DefaultExtraValue != null)
            {
                IsExtraValueDefault = true;
            }
        }

        /// <summary>
        /// Gets the decimal places.
        /// </summary>
        /// <value>The decimal places.</value>
        public long DecimalPlaces
        {
            get
            {
                return (((ISdpFpDecimalExtraEnum)Enterprise).DecimalPlaces);
            }
        }

        /// <summary>
        /// Defines the CurrentValue, used to show if a setting is editable (value) or not (extraValue)
        /// </summary>
        public string CurrentValue { get; internal set; }

        /// <summary>
        /// Signals that ecu specification value has an extra value which a checkbox shows when it is checked
        /// Gets a value indicating whether this instance is extra value default.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is extra value default; otherwise, <c>false</c>.
        /// </value>
        public bool IsExtraValueDefault { get; private set; }

        /// <summary>
        /// Signals if the ecu specification has an extra value instead of an actual setting value
        /// </summary>
        /// <value><c>true</c> if this instance is checked; otherwise, <c>false</c>.</value>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                UpdatePropertyStatus();
            }
        }

        /// <summary>
        /// Gets or sets the new value.
        /// </summary>
        public decimal NewValue
        {
            get { return _newValue; }
            set
            {
                _newValue = value;
                UpdatePropertyStatus();
            }
        }

        /// <summary>
        /// Gets the new extra value.
        /// </summary>
        /// <value>The new extra value.</value>
        public string NewExtraValue { get; private set; }

        /// <summary>
        /// Updates the status of the property.
        /// </summary>
        private void UpdatePropertyStatus()
        {
            var enterprise = (ISdpFpDecimalExtraEnum)Enterprise;

            // Checked means the extra value is in use. It counts as Changed only if the setting
            // started as a real value; if it started as an extra value, nothing needs writing.
            if (_isChecked)  //  If the setting is "ExtraValue"
            {
                if (((ISdpFpExtraValue)enterprise).IsValue)       // Depends on what the value was from the beginning.(.IsValue)(IsChecked == false)
                {                                                 // Otherwise it is "no change" since the value was already an "ExtraValue"
                    PropertyStatus = PropertyStatus.Changed;      // and it has already been programmed.                    
                }
                else
                {
                    PropertyStatus = PropertyStatus.Unchanged;
                }

                CurrentValue = NewExtraValue;
                return;
            }

            if (!_isChecked)  //  If It is set to an actual setting "Value"
            {                                                    // Check if the element value was originally an "extra value" (ExtraValue.IsValue == false)
                if (((ISdpFpExtraValue)enterprise).IsValue)       // which means it the setting was to be "no change" but we still need to send it to ecu. (Changed)
                {                                                
                    // Decimal equality ignores scale, so an original 1.5 edited to 1.50 still
                    // counts as unchanged.
                    if (enterprise.Value == _newValue)             // If it is not set to "no change" it is to show from the ecu.  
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
                    // Switching from an extra value to any real value is always Changed, even if
                    // the number equals the stored Value.
                    PropertyStatus = PropertyStatus.Changed;        // If the setting was originally not set as "no change" but was changed to a setting value.
                }

                // NumInfo forces a dot separator whatever the current culture, and the decimal
                // keeps its scale, so 1.50 becomes "1.50".
                CurrentValue = NewValue.ToString(NumInfo);
            }
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        public override void SetValue()
        {
            if (PropertyStatus == PropertyStatus.Changed)
            {
                // Only Changed settings are written. A checked setting writes the enterprise's
                // ExtraValueFromScomm, not the NewExtraValue display text.
                Enterprise.SetValue(IsChecked ? ((ISdpFpDecimalExtraEnum)Enterprise).ExtraValueFromScomm : CurrentValue);
            }
        }

        /// <summary>
        /// Sets the property status.
        /// </summary>
        public override void SetPropertyStatus()
        {
            if (PropertyStatus == PropertyStatus.Changed)
            {
                // Order matters: Unchanged clears the changed flag first, otherwise Changed would
                // still win over Programmed in the getter. Two notifications are raised.
                PropertyStatus = PropertyStatus.Unchanged;
                PropertyStatus = PropertyStatus.Programmed;
            }
        }

        /// <summary>
        /// Reverts this instance.
        /// </summary>
        public override void Revert()
        {
            // NewExtraValue is restored first because the following setters run
            // UpdatePropertyStatus. NewValue runs it with the old check state; IsChecked then runs
            // it again with the restored one. A setting that was programmed before still reads
            // Programmed afterwards.
            var enterprise = (ISdpFpDecimalExtraEnum)Enterprise;
            NewExtraValue = enterprise.ExtraValue.NamePresentation;
            NewValue = enterprise.Value;
            IsChecked = !((ISdpFpExtraValue)enterprise).IsValue;
        }
    }
}
