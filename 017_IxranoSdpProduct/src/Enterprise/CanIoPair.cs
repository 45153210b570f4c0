/*
 * Pairs a CAN address string with an IO name as an immutable value that can be sorted and used as
 * a key. Equality, ==, != and CompareTo all compare the two strings with string.Compare, ordering
 * first by CanAddr and then by IoName.
 */
using System;

namespace Ixrano.Sdp.Product.Enterprise
{
    public class CanIoPair : IComparable<CanIoPair>,IEquatable<CanIoPair>
    {
        public string CanAddr { get; private set; }
        public string IoName { get; private set; }

        public CanIoPair(string canAddr, string ioName)
        {
            CanAddr = canAddr;
            IoName = ioName;
        }

        #region IComparable<CanIoPair> Members

        /// <summary>
        /// Sorts by CanAddr and falls back to IoName only when the addresses compare equal. For
        /// example, ("10","B") against ("10","A") ties on the address and returns the positive
        /// result of the IoName comparison.
        /// </summary>
        public int CompareTo(CanIoPair other)
        {
            if (Equals(other))
            {
                return 0;
            }
            int comp = string.Compare(CanAddr, other.CanAddr);
            if (comp == 0)
            {
                comp = string.Compare(IoName, other.IoName);
            }
            return comp;
        }

        #endregion

        #region IEquatable<CanIoPair> Members

        public bool Equals(CanIoPair other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            return string.Compare(CanAddr, other.CanAddr) == 0 && string.Compare(IoName, other.IoName) == 0;
        }

        public override bool Equals(object obj)
        {
            if(!(obj is CanIoPair))
            {
                return false;
            }
            return Equals((CanIoPair) obj); 
        }

        /// <summary>
        /// Two null operands count as equal. A null left operand against a non-null right one gives
        /// false without calling Equals.
        /// </summary>
        public static bool operator ==(CanIoPair o1, CanIoPair o2)
        {
            if (ReferenceEquals(o1, null))
            {
                return ReferenceEquals(o2, null);
            }
            return o1.Equals(o2);
        }
    
        public static bool operator !=(CanIoPair o1, CanIoPair o2)
        {
            return !(o1 == o2);
        }

        public override int GetHashCode()
        {
            return (IoName+CanAddr).GetHashCode();
        }
        #endregion
    }
}
