using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixrano.Sdp.EventBroker.CommonEventArgs
{
    /// <summary>
    /// Holds two mutable values. Equality and hashing follow the current contents, so changing
    /// First or Second while the pair sits in a hash-based collection breaks lookup.
    /// </summary>
    public class GenericPair<TFirst, TSecond>
    {
        private TFirst first;
        private TSecond second;

        public GenericPair()
        {
        }

        public GenericPair(TFirst first, TSecond second)
        {
            this.first = first;
            this.second = second;
        }

        public TFirst First
        {
            get { return first; }
            set { first = value; }
        }

        public TSecond Second
        {
            get { return second; }
            set { second = value; }
        }

        /// <summary>
        /// Indicated whether the Object is equal to the GenericPair
        /// </summary>
        /// <param name="obj">The Object to compare with the GenericPair</param>
        /// <returns>Returns true when the Object is equal to the GenericPair else it returns false</returns>
        public override bool Equals(Object obj)
        {
            // This is a reference check only, since no == operator is defined. The null and type
            // checks below cover every other case.
            if (this == obj)
            {
                return true;
            }
            else if (obj == null || !(obj is GenericPair<TFirst, TSecond>))
            {
                return false;
            }

            var other = (GenericPair<TFirst, TSecond>)obj;
            return Object.Equals(first, other.first) && Object.Equals(second, other.second);
        }

        /// <summary>
        /// Returns a HashCode based on the hash of the First and the Second
        /// </summary>
        /// <returns>Returns an the hash code of the GenericPair</returns>
        public override int GetHashCode()
        {
            // Multiplying Second's hash by 29 keeps swapped pairs apart. For example, hashes 3 and
            // 2 give 3 + 58 = 61, while 2 and 3 give 2 + 87 = 89. A null part counts as 0.
            return (first != null ? first.GetHashCode() : 0) + (29 * (second != null ? second.GetHashCode() : 0));
        }

        /// <summary>
        /// Create a list of GenericPairs from the dictionary
        /// </summary>
        /// <param name="dictionary">The dictionary to create the list from</param>
        /// <returns>Returns a list of GenericPairs converted from the dictionary</returns>
        public static List<GenericPair<TFirst, TSecond>> Dictionary2List(IDictionary<TFirst, TSecond> dictionary)
        {
            var list = new List<GenericPair<TFirst, TSecond>>();
            // A null dictionary yields an empty list rather than an exception.
            if (dictionary != null)
            {
                foreach (var keyValuePair in dictionary)
                {
                    list.Add(new GenericPair<TFirst, TSecond>(keyValuePair.Key, keyValuePair.Value));
                }
            }

            return list;
        }

        /// <summary>
        /// Create a Dictionary from a list of GenericPairs
        /// </summary>
        /// <param name="list">The list of GenericPair objects to create the dictionary from</param>
        /// <returns>Returns a Dictionary of GenericPair converted from the list</returns>
        public static Dictionary<TFirst, TSecond> List2Dictionary(IList<GenericPair<TFirst, TSecond>> list)
        {
            var dictionary = new Dictionary<TFirst, TSecond>();
            if (list != null)
            {
                foreach (var gp in list)
                {
                    // Add throws on a duplicate or null First, so the list must hold unique
                    // non-null keys. A null element in the list also throws.
                    dictionary.Add(gp.First, gp.Second);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Create a two dimentional dictionary from a list of GenericPairs
        /// </summary>
        /// <param name="list">The list to create the dictionary from</param>
        /// <returns>Returns a two dimentional dictionary converted from the list</returns>
        public static Dictionary<TFirst, List<TSecond>> List2TwoDimentionalDictionary(IList<GenericPair<TFirst, TSecond>> list)
        {
            var dictionary = new Dictionary<TFirst, List<TSecond>>();
            if (list != null)
            {
                List<TSecond> outList;
                foreach (var gp in list)
                {
                    // Values for a repeated key are collected in list order. For example,
                    // (a,1),(b,2),(a,3) gives a:[1,3] and b:[2].
                    if (!dictionary.TryGetValue(gp.First, out outList))
                    {
                        outList = new List<TSecond>();
                        dictionary[gp.First] = outList;
                    }

                    outList.Add(gp.Second);
                }
            }

            return dictionary;
        }
    }
}
