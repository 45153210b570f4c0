/*
 * Equality rests on warningCode and warningTextEng alone. reason and languageTextCode are ignored,
 * which is how ScopResult compares warning lists.
 */
#region Kopia
namespace Ixrano.Scop.IO
{
    /// <summary>
    /// A warning or recommendation produced by a simulation.
    /// </summary>
    public struct Warning
    {
        public string warningCode;
        public string warningTextEng;
        public string reason;
        public int languageTextCode;

        /// <summary>
        /// A null code equals only another null code. Otherwise both the code and the English text
        /// must match, and a null warningTextEng on this instance throws.
        /// </summary>
        public override bool Equals(object obj)
        {
            Warning other = (Warning) obj;
            if (this.warningCode == null)
            {
                if (other.warningCode == null)
                {
                    return true;
                }
                return false;
            }
            if (this.warningCode.Equals(other.warningCode) && this.warningTextEng.Equals(other.warningTextEng))
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // The hash sums the two string lengths and folds the total into 0..72; for example,
            // lengths 4 and 20 give 24. It throws if either string is null, as on a default
            // Warning.
            return (this.warningCode.Length + this.warningTextEng.Length) % 73;
        }
    }
}

#endregion
