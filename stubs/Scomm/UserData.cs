// Stand-in for the native SCOMM library (ICS_UserData/ICS_UserDataBlock/ICS_Enum: one named value of a control unit, and blocks of them), not the product's code.
using System.Collections.Generic;
using System.Text;

namespace ScommNative
{
    public class EnumDef
    {
        public string Name;
        public int[] Values;
        public string[] Texts;
    }

    public class UserData
    {
        public string Name;
        public string Unit = string.Empty;
        public string Description = string.Empty;
        /// <summary>"Int", "Double", "String", "bool", "Byte Vector" or "Enum".</summary>
        public string DataType;
        public string Value;
        public string DefaultValue;
        public int Status;
        public bool Writable;
        public EnumDef Enum;
        public string[] Functions = new string[0];

        public UserData(string name, string dataType, string value)
        {
            Name = name;
            DataType = dataType;
            Value = value;
            DefaultValue = value;
        }

        public byte[] RawData
        {
            get { return Encoding.ASCII.GetBytes(Value ?? string.Empty); }
        }

        public UserData Copy()
        {
            return (UserData)MemberwiseClone();
        }
    }

    public class UserDataBlock
    {
        public string Section;
        public readonly List<UserData> Items = new List<UserData>();

        public UserDataBlock(string section)
        {
            Section = section;
        }
    }
}
