namespace Ixrano.Sdp.Ecu.Enterprise
{
    using Ixrano.Sdp.Ecu.Facade.Resource;
    using System.Collections.Generic;

    /// <summary>
    /// Defines user data that use enums in SdpUserData.
    /// </summary>
    /// <remarks> Created 2013-09-21 </remarks>
    public sealed class SdpUserDataEnum : SdpUserData
    {
        /// <summary>
        /// The dictionary with the valid discrete values foe this enum.
        /// Key: The name
        /// Value: The DiscreteValue
        /// </summary>
        private Dictionary<string, IDiscreteValue> _validDiscreteValues =
            new Dictionary<string, IDiscreteValue>();

        /// <summary>
        /// userData contains info about what struct or what signal name that is wanted.
        /// When a userData is created a task is initialized to the socket so that the library
        /// later can call a callback. When the callback arrives not all userData are handled 
        /// because they do not own the task, instead they store the object that the task is
        /// for in the userData part of the task. Nice.
        /// </summary>
        /// <param name="userData">The user data.</param>
        /// <remarks> Created 2013-09-22 </remarks>
        public SdpUserDataEnum(Ixrano.Sdp.ScommWrapper.IcsUserData userData)
            : base(userData)
        {
        }

        /// <summary>
        /// Gets the value as num-identity. The value from the UserDataObjectEnum in a ready format.
        /// </summary>
        /// <value> The value. </value>
        /// <remarks> Created 2013-09-22 </remarks>
        public string Value
        {
            // Returns the presentation name of the matching discrete value, or its Name when that
            // is empty; with no match the raw enum name is returned, and with an empty dictionary
            // an empty string.
            get
            {
                string retValue = string.Empty;
                if (UserData.IsEnum)
                {
                    foreach (var discreteValue in _validDiscreteValues)
                    {
                        // The enum name is read again on each pass, and the last read value stays
                        // the result when no entry matches.
                        var scommId = UserData.GetEnumInterface().EnumName;
                        retValue = scommId;
                        int[] intArray;
                        string[] stringArray;
                        UserData.GetEnumInterface().GetEnumData(out intArray, out stringArray);

                        // Matching is by ScommId of the discrete value, not by the dictionary key.
                        if (scommId == discreteValue.Value.ScommId)
                        {
                            retValue = discreteValue.Value.NamePresentation;
                            if (!string.IsNullOrEmpty(retValue))
                            {
                                break;
                            }
                            else
                            {
                                retValue = discreteValue.Value.Name;
                                break;
                            }
                        }
                    }
                }

                // This one is for the ixrano states.
                if (UserData.IsIxranoState)
                {
                    retValue = UserData.GetStateInterface().SignalStausAsString();
                }

                return retValue;
            }
        }

        /// <summary>
        /// Gets/sets the dictionary with the discrete values.
        /// </summary>
        /// <value> The discrete values. </value>
        /// <remarks> Created 2013-09-22 </remarks>
        public Dictionary<string, IDiscreteValue> DiscreteValues
        {
            get
            {
                return _validDiscreteValues;
            }

            set
            {
                // The dictionary is replaced by reference, so later changes the caller makes to it
                // show up in Value.
                _validDiscreteValues = value;
            }
        }
    }
}
