namespace Ixrano.Sdp.Ecu.Enterprise
{
    using Ixrano.Sdp.Ecu.Facade;
    using Ixrano.Sdp.Ecu.Facade.Resource;
    using Ixrano.Sdp.LogHandler;
    using Ixrano.Sdp.ScommWrapper;

    /// <summary>
    /// Defines a decimal setting element where its value is separated inte one value and one extra value.
    /// </summary>
    /// <remarks> Created 2012-06-07 </remarks>
    internal class SdpFpDecimalExtraEnum : SdpFp, ISdpFpDecimalExtraEnum
    {
        /// <summary>
        /// Initializes a new instance of the SdpFpDecimalExtraEnum class
        /// </summary>
        /// <param name="icsFp">
        /// The setting structure used in the ICS library from Scomm.
        /// </param>
        /// <remarks> Created 2012-06-07 </remarks>
        public SdpFpDecimalExtraEnum(IcsFp icsFp)
            : base(icsFp)
        {
            decimal temp;

            // The setting is numeric only if the text parses as a decimal; otherwise it holds the
            // discrete part.
            IsValue = SdpConvert.ToDecimal(IcsFp.Value, out temp);

            // Only a three-part range is read as min, max and discrete id; any other length leaves
            // the bounds at 0 and ExtraValueFromScomm null.
            if (Range != null && Range.Length == 3)
            {
                // Combination between fixpoint and discrete value.
                // The first and second parts is the min and max fixpoint values
                // and the third part is a discrete id.
                MinValue = SdpConvert.ToDecimal(Range[0]);
                MaxValue = SdpConvert.ToDecimal(Range[1]);
                ExtraValueFromScomm = Range[2]; // Take the name of the default discrete value.
            }

            DefaultExtraValue = null;

            // The default is read only when the current value is numeric; otherwise DefaultValue
            // stays 0 and the default comes from DefaultExtraValue.
            if (IsValue)
            {
                DefaultValue = SdpConvert.ToDecimal(icsFp.DefaultValue);
            }

            Resolution = SdpConvert.ToDecimal(icsFp.Resolution);
            DecimalPlaces = CalculateDecimalPlaces(Resolution);

            // Value is set after the range, so a discrete value falls back to the range lower
            // bound.
            Value = IsValue ? temp : MinValue;
        }

        /// <summary>
        /// Initialize is called after the constructor. Used for late initialization.
        /// Get the extra discrete value.
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        internal override void Intialize()
        {
            // The resource behind Property must be a CombinedProperty, or this cast throws.
            ExtraValue = ((Resource.CombinedProperty)Property.Resource).ExtraValue;

            if (!IsValue)
            {
                // Use the default value for the discrete part.
                DefaultExtraValue = ExtraValue;
            }
        }

        /// <summary>
        /// The value of this structure. The value of the requested decimal setting in this structure.
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        public decimal Value { get; private set; }

        /// <summary>
        /// Gets the min value. Minvalue definition of the structure.
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        public decimal MinValue { get; private set; }

        /// <summary>
        /// Gets the max value. Maxvalue definition of the structure.
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        public decimal MaxValue { get; private set; }

        /// <summary>
        /// Gets the default value. Default value defintion of the structure.
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        public decimal DefaultValue { get; set; }

        /// <summary>
        /// Gets the resolution. Resolution defintion of the structure.
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        public decimal Resolution { get; set; }

        /// <summary>
        /// Gets the decimal places. Decimal place defintion of the structure.
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        public long DecimalPlaces { get; set; }

        /// <summary>
        /// Discrete part of the setting. That is a discrete part of the value is a string instead
        /// of a long value.
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        public string ExtraValueFromScomm { get; private set; }

        /// <summary>
        /// Gets the extra value. The extra value is the value part that is not of the type Long.
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        public IDiscreteValue ExtraValue { get; private set; }

        /// <summary>
        /// Gets the default extra value. 
        /// If the single value part is used that is the value part is Long, then return this default 
        /// discrete value.
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        public IDiscreteValue DefaultExtraValue { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is a value.
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        public bool IsValue { get; private set; }

        /// <summary>
        /// On a Tostring the object is displayed
        /// e.g SdpFp_Normal:Enum 'PLC_PTOLEverEngaged': None, 
        /// e.g. SdpFp_Normal:Integer 'PLC_PTOMaxRemoteSpeed': 12000.
        /// </summary>
        /// <returns>String format of the object</returns>
        /// <remarks> Created 2012-06-07 </remarks>
        public override string ToString()
        {
            object[] args;

            if (IsValue)
            {
                string format = "SdpFp{0}: {1} '{2}' Value: {3}";
                args = new object[] { Type, Property.Resource.NamePresentation, IcsFp.Name, Value };
                return string.Format(format, args);
            }

            string format2 = "SdpFp{0}: {1} '{2}' Value: {3} : {4}";
            // In the discrete case ExtraValue must be set by Intialize, or this line throws.
            args = new object[] { Type, Property.Resource.NamePresentation, IcsFp.Name, ExtraValue.Name, ExtraValue.NamePresentation };
            return string.Format(format2, args);
        }

        /// <summary>
        /// If there is a session change we have to reinitialize all settings. To them we get an 
        /// new icsFp we reinitlize them with this new swcomm object.
        /// </summary>
        /// <param name="icsFp">
        /// The new swcom object.
        /// </param>
        /// <remarks> Created 2012-07-09 </remarks>
        public override void ReIntialize(IcsFp icsFp)
        {
            IcsFp = icsFp;

            decimal temp;

            IsValue = SdpConvert.ToDecimal(IcsFp.Value, out temp);
            // MinValue is still the bound from construction, since the range is not read again.
            Value = IsValue ? temp : MinValue;

            // Intialize runs again so ExtraValue and DefaultExtraValue follow the new IsValue.
            Intialize();
            InvokeReIntializeChanged();
        }
    }
}
