/*
 * Describes one tyre dimension by name, variant code, radius, single and double load, and tyre
 * type, with get/set properties that XML serialization can use. Instances sort by radius alone
 * through CompareTo, so Array.Sort orders them smallest radius first. Equality is checked field by
 * field, and Clone gives a shallow copy. The text a tyre shows depends on one static switch that
 * every instance shares.
 */
using System;
using System.Xml.Serialization;

namespace Se.Ixrano.Buc.Data
{
    [Serializable()]
    public class TyreDim : System.IComparable, ICloneable
    {
        private string name;
        private string variantCode;
        private double radius;
        private double loadSingle;
        private double loadDouble;
        private string tyreType;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string VariantCode
        {
            get { return variantCode; }
            set { variantCode = value; }
        }
        public double Radius
        {
            get { return radius; }
            set { radius = value; }
        }
        public double LoadSingle
        {
            get { return loadSingle; }
            set { loadSingle = value; }
        }
        public double LoadDouble
        {
            get { return loadDouble; }
            set { loadDouble = value; }
        }
        public string TyreType
        {
            get { return tyreType; }
            set { tyreType = value; }
        }

        /// <summary>
        /// Static, so setting it changes ToString for every TyreDim at once: 0 gives name, tab and
        /// radius; 1 gives padded columns; any other value gives the name only.
        /// </summary>
        [XmlIgnore()]
        public static int TypeOfToStringMethod = 0;

        [XmlIgnore()]
        public string NameAndRadiusText
        {
            get
            {
                return Name + "\t" + Radius;
            }
        }

        [XmlIgnore()]
        public string NameAndRadiusNoTabText
        {
            get
            {
                // The name is padded to 13 characters and the radius to 7. LoadDouble is printed
                // even when it is zero.
                return String.Format("{0,-13}{1,-7}{2} / {3:G}",Name,Radius,LoadSingle,LoadDouble);
            }
        }

        public override string ToString()
        {
            string ToText;

            switch (TypeOfToStringMethod)
            {
                case 0:
                    ToText = Name + "\t" + Radius;
                    break;
                case 1:
                    ToText = Name;
                    // A name of 13 or more characters is not cut short, so every column after it
                    // moves right.
                    while (ToText.Length < 13)
                        ToText += " ";

                    ToText += Radius.ToString();
                    // Pads to column 20 so the loads line up. For example, name "X" and radius
                    // 0.45 gives "X", 12 spaces, "0.45", then 3 spaces.
                    while (ToText.Length < 20)
                        ToText += " ";

                    ToText += LoadSingle.ToString();
                    ToText += " / ";
                    // A zero or negative double load is shown as "-".
                    if (LoadDouble>0)
                        ToText += LoadDouble.ToString();
                    else
                        ToText += "-";
                    break;
                default:
                    ToText = Name;
                    break;
            }
            return ToText;
        }

        //Needed so that Array.Sort(objects) works
        public int CompareTo(object objectToCompare)
        {
            // A non-TyreDim argument throws InvalidCastException, and null throws when its Radius
            // is read. Tyres of equal radius compare as 0 whatever their other fields.
            TyreDim other = (TyreDim)objectToCompare;
            if (this.Radius > other.Radius)
                return 1;
            else
                if (this.Radius == other.Radius)
                    return 0;
                else
                    return -1;
        }

        /// <summary>
        /// This is an overload, not an override of Object.Equals. TyreType is not compared.
        /// </summary>
        public bool Equals(TyreDim obj)
        {
            if (obj == null)
                return false;      
            if ((Name != obj.Name) ||
                (VariantCode != obj.VariantCode) ||
                (Radius != obj.Radius) ||
                (LoadSingle != obj.LoadSingle) ||
                (LoadDouble != obj.LoadDouble))
                return false;

            return true;
        }

        #region ICloneable Members

        public object Clone()
        {
            // The fields are only strings and doubles, so the copy shares no mutable state with
            // the original.
            return (TyreDim)(this.MemberwiseClone());
        }

        #endregion
    }
}
