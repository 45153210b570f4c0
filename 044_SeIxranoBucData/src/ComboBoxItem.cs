/*
 * A name paired with a variant code. The item displays as its name, copies shallowly through
 * Clone, and compares by both fields through Equals.
 */
using System;
using System.Drawing.Text;
using System.Drawing.Drawing2D;


namespace Se.Ixrano.Buc.Data
{
    public class ComboBoxItem: ICloneable
    {
        string _Name;
        string _VariantCode;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string VariantCode
        {
            get { return _VariantCode; }
            set { _VariantCode = value; }
        }

        public override string ToString()
        {
            return this.Name;
        }

        public object Clone()
        {
            // MemberwiseClone copies both string references, so the copy shares the original's
            // string instances.
            ComboBoxItem other = MemberwiseClone() as ComboBoxItem;


            return other;

        }

        /// <summary>
        /// This overload is called only for ComboBoxItem-typed arguments. The string != checks
        /// compare ordinal values, so two nulls count as equal.
        /// </summary>
        public bool Equals(ComboBoxItem obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this.Name != obj.Name)
            {
                return false;
            }

            if (this.VariantCode != obj.VariantCode)
            {
                return false;
            }

            return true;
        }


    }
}
