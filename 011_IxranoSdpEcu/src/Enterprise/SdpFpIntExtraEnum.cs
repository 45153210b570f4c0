namespace Ixrano.Sdp.Ecu.Enterprise
{
    using System;

    using Ixrano.Sdp.Ecu.Facade;
    using Ixrano.Sdp.Ecu.Facade.Resource;
    using Ixrano.Sdp.LogHandler;
    using Ixrano.Sdp.ScommWrapper;

    /// <summary>
    /// Defines a int setting element where its value is separated in one value and one extra value.
    /// </summary>
    /// <remarks> Created 2012-06-07 </remarks>
    internal class SdpFpIntExtraEnum : SdpFp, ISdpFpIntExtraEnum
    {
        /// <summary>
        /// Initializes a new instance of the SdpFpIntExtraEnum class
        /// </summary>
        /// <param name="icsFp">
        /// The setting structure used in the ICS library from Scomm.
        /// </param>
        /// <remarks> Created 2012-06-07 </remarks>
        public SdpFpIntExtraEnum(IcsFp icsFp) : base(icsFp)
        {
            // Value is filled before the range is read, so when IcsFp.Value is not a whole number
            // Value falls back to MinValue while MinValue is still 0, not the lower bound from
            // Range.
            long temp;

            // A value that does not parse as a long (for example a discrete name) marks this
            // instance as holding the extra discrete part instead of a number.
            IsValue = long.TryParse(IcsFp.Value, out temp);
            Value = IsValue ? temp : MinValue;

            // Only a three-part range is read as min, max and discrete id; any other length leaves
            // MinValue and MaxValue at 0 and ExtraValueFromScomm null.
            if (Range != null && Range.Length == 3)
            {
                // Combination between fixpoint and discrete value.
                // The first and second parts is the min and max fixpoint values
                //   and the third part is a discrete id.
                MinValue = Convert.ToInt64(Range[0]);
                MaxValue = Convert.ToInt64(Range[1]);
                ExtraValueFromScomm = Range[2]; // Take the name of the default discrete value.
            }

            // long.MinValue marks a default that did not parse, so it stays apart from a real
            // default of 0.
            DefaultValue = long.MinValue;
            DefaultExtraValue = null;

            // The default is first checked with long.TryParse, so a decimal text such as "2.5" is
            // rejected here and keeps the long.MinValue marker.
            if (long.TryParse(IcsFp.DefaultValue, out temp))
            {
                DefaultValue = Convert.ToInt64(SdpConvert.ToDecimal(IcsFp.DefaultValue));
            }

            // A resolution that does not parse as a long leaves Resolution at 0.
            if (long.TryParse(IcsFp.Resolution, out temp))
            {
                Resolution = Convert.ToInt64(SdpConvert.ToDecimal(IcsFp.Resolution));
            }
        }

        /// <summary>
        /// Initialize is called after the constructor. Used for late initialization.
        /// Get the extra discrete value.
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        internal override void Intialize()
        {
            // The resource behind Property must be a CombinedProperty, or this cast throws;
            // Property is only read here, after construction.
            ExtraValue = ((Resource.CombinedProperty)Property.Resource).ExtraValue;

            // DefaultExtraValue is set only while the current value is discrete; if the value is
            // numeric it keeps whatever it had before.
            if (!IsValue)
            {
                // Use the default value for the discrete part.
                DefaultExtraValue = ExtraValue;
            }
        }

        /// <summary>
        /// The value of this structure. The value of the requested long setting in this structure.
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        public long Value { get; private set; }

        /// <summary>
        /// Gets the min value. Minvalue definition of the structure
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        public long MinValue { get; private set; }

        /// <summary>
        /// Gets the max value. Maxvalue definition of the structure
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        public long MaxValue { get; private set; }

        /// <summary>
        /// Gets the default value. Default value defintion of the structure
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        public long DefaultValue { get; private set; }

        /// <summary>
        /// Gets the resolution. Resolution defintion of the structure
        /// </summary>
        /// <remarks> Created 2012-06-07 </remarks>
        public long Resolution { get; private set; }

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

            // In the numeric case ExtraValue is not touched, so it may be null here without harm.
            if (IsValue)
            {
                string format = "SdpFp{0}: {1} '{2}' Value: {3}";
                args = new object[] { Type, Property.Resource.NamePresentation, IcsFp.Name, Value };
                return string.Format(format, args);
            }

            string format2 = "SdpFp{0}: {1} '{2}' Value: {3} : {4}";
            // In the discrete case ExtraValue must already be set by Intialize, or this line
            // throws.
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

            long temp;

            IsValue = long.TryParse(IcsFp.Value, out temp);
            // Here MinValue already holds the range lower bound, so a discrete value falls back to
            // it, unlike in the constructor.
            Value = IsValue ? temp : MinValue;

            // Intialize runs again so ExtraValue and DefaultExtraValue follow the new IsValue.
            Intialize();
            InvokeReIntializeChanged();
        }
    }
}
