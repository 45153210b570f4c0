using System;
using System.Collections.Generic;

#pragma warning disable 1591

namespace Se.Ixrano.Buc.Data
{
	/// <summary>
	/// Class that hold all relevant data for a warning
	/// </summary>
	[Serializable]
	public class Warning : ICloneable 
	{
		/// <summary>
		///  Language text code used to look up the warning text in the current language.
		/// </summary>
		public int LanguageTextCode;
		
		/// <summary>
		///  An enumerated value corresponding to a table containing all 
		///  the warnings that can be communicated by the BS to an operator.
		/// </summary>
		private int warningCode;
		
		/// <summary>
		/// The English text of the warning.
		/// </summary>
		private string warningTextEng;
		
		/// <summary>
		/// Integer value containing the warning that has occurred, enumerated.
		/// </summary>
		public int WarningCode 
		{
			get
			{
				return warningCode;
			}
			set
			{
				warningCode = value;
			}
		}
		
		/// <summary>
		/// A string holding the English text of the Warning.
		/// </summary>
		public string WarningTextEng
		{
			get
			{
				return warningTextEng;
			}
			set
			{
				warningTextEng = value;
			}
		}
		
		/// <summary>
		/// Returns the first string in the ReasonData list.
		/// If the ReasonData list is null or empty, null is returned.
		/// </summary>
		/// <value>A string</value>
		[System.Xml.Serialization.XmlIgnore]
		public string Reason 
		{
			get
			{
				// ReasonData is a public field and can be set to null, so both null and an empty
				// list give null instead of throwing.
				if (ReasonData == null || ReasonData.Count == 0)
				{
					return null;
				}
				return ReasonData[0];
			}
		}

		/// <summary>
		/// <para>This is a List of strings, that all together make up the reason why this warning was raised 
		/// </para>
		/// 
		/// <para>The first String is also served by the Reason property.
		/// </para>
		/// </summary>
		/// <value>string list for multiple lines with reason</value>
		public List<string> ReasonData = new List<string>();

		/// <summary>
		/// The text of the warning in the current language.
		/// </summary>
		/// <value>Returns the string value for the current given LanguageID.</value>
		[System.Xml.Serialization.XmlIgnore]
		public string WarningText
		{
			get
			{
				// Computed on every read, so it follows the language that is current at that
				// moment; not written to XML.
				return Common.LanguageString(LanguageTextCode, WarningTextEng);
			}
		}

		public override bool Equals(object obj)
		{
			// Two warnings are equal when WarningCode and WarningTextEng match; LanguageTextCode
			// and ReasonData do not take part.
			return obj is Warning && Equals((Warning)obj);
		}

        public object Clone()
        {
            // Shallow copy: the clone shares the same ReasonData list, so adding a reason to one
            // shows in the other.
            return MemberwiseClone();
        }

        public bool Equals(Warning obj)
        {
            return (obj != null) && (WarningCode.Equals(obj.WarningCode)) && (string.Equals(WarningTextEng, obj.WarningTextEng)) ;
        }
	}

}
