/*
 * Adapts a vector of Column elements to the generic ICollection and IList interfaces by routing
 * each interface member to the base's size counter, indexed read and range insert and erase
 * helpers. Two thin subclasses add copy construction and a Clone that returns a ColumnVector.
 * ComponentMap holds the string ordering predicate for a map of string keys to CircuitComponent
 * values, and derives from it a comparator for key and value pairs.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.VisualC.StlClr;
using Ixrano.Sdp.Circuit.User;

namespace Implementation
{
    [DefaultMember("Item")]
    internal class ColumnVectorBase : ji, ICollection<Column>, IEnumerable<Column>, System.Collections.Generic.IList<Column>
    {
        public ColumnVectorBase(ColumnVectorBase _Right)
            : base(_Right)
        {
        }

        public ColumnVectorBase()
        {
        }

        int ICollection<Column>.Count
        {
            get { return _Mysize; }
        }

        bool ICollection<Column>.IsReadOnly
        {
            get { return false; }
        }

        void ICollection<Column>.CopyTo(Column[] _Dest, int _First)
        {
            // Copies from the last element down to the first, so element i lands at _Dest[i +
            // _First]; with three elements and _First 2 they fill slots 2, 3 and 4, so the array
            // needs _Mysize free slots from _First.
            for (int _Num = _Mysize; 0 <= --_Num; )
                _Dest[_Num + _First] = at(_Num);
        }

        IEnumerator<Column> IEnumerable<Column>.GetEnumerator()
        {
            return new VectorEnumerator<Column>((IVector<Column>)this, 0);
        }

        void ICollection<Column>.Add(Column _Val)
        {
            // Appending is an insert of one copy at the end position, _Mysize.
            insert_n(_Mysize, 1, _Val);
        }

        void ICollection<Column>.Clear()
        {
            erase_n(0, _Mysize);
        }

        bool ICollection<Column>.Contains(Column _Val)
        {
            // Matching goes through _Val.Equals, so a null _Val throws here instead of matching.
            for (int _Num = 0; _Num != _Mysize; ++_Num)
                if (_Val.Equals((object)at(_Num)))
                    return true;
            return false;
        }

        bool ICollection<Column>.Remove(Column _Val)
        {
            for (int _Num = 0; _Num != _Mysize; ++_Num)
                if (_Val.Equals((object)at(_Num)))
                {   // found match, erase it and return true
                    // The second argument is the end of the range, so (_Num, _Num + 1) removes
                    // exactly the one matched element.
                    erase_n(_Num, _Num + 1);
                    return true;
                }
            return false;
        }

        int System.Collections.Generic.IList<Column>.IndexOf(Column _Val)
        {
            // Unlike Contains and Remove, this compares references, so an equal but distinct
            // Column is not found and -1 comes back.
            for (int _Num = 0; _Num < _Mysize; _Num++)
                if ((object)at(_Num) == (object)_Val)
                    return _Num;
            return -1;
        }

        void System.Collections.Generic.IList<Column>.Insert(int _Idx, Column _Val)
        {
            insert_n(_Idx, 1, _Val);
        }

        void System.Collections.Generic.IList<Column>.RemoveAt(int _Idx)
        {
            // Uses the same one-element range form as Remove.
            erase_n(_Idx, _Idx + 1);
        }
    }

    [DefaultMember("Item")]
    internal class ColumnVectorStorage : ColumnVectorBase
    {
        public ColumnVectorStorage(ColumnVectorStorage _Right)
            : base(_Right)
        {
        }

        public ColumnVectorStorage()
        {
        }
    }
}

namespace cliext
{
    [DefaultMember("Item")]
    internal class ColumnVector : global::Implementation.ColumnVectorStorage
    {
        public ColumnVector(ColumnVector _Right)
            : base(_Right)
        {
        }

        public ColumnVector()
        {
        }

        public override object Clone()
        {
            // The copy constructor passes this up through ColumnVectorStorage to ColumnVectorBase.
            return new ColumnVector(this);
        }
    }
}

namespace Implementation
{
    internal class ComponentMap
    {
        internal BinaryDelegate<string, string, bool> comp;
        /// <summary>
        /// Both constructors set it to false.
        /// </summary>
        internal bool _Multi;   // true if multiple equivalent keys permitted

        public ComponentMap(BinaryDelegate<string, string, bool> _Pred)
        {
            comp = _Pred;
            _Multi = false;
        }

        public BinaryDelegate<string, string, bool> key_comp()
        {   // return comparator object
            return comp;
        }

        public BinaryDelegate<GenericPair<string, CircuitComponent>, GenericPair<string, CircuitComponent>, bool> value_comp()
        {   // return comparator object
            return new BinaryDelegate<GenericPair<string, CircuitComponent>, GenericPair<string, CircuitComponent>, bool>(_Value_compare);
        }

        public static string get_key(ref GenericPair<string, CircuitComponent> _Val)
        {   // return pair key
            return _Val.first;
        }

        /// <summary>
        /// Does nothing with the pair.
        /// </summary>
        public static void unmake_value(ref GenericPair<string, CircuitComponent> _Val)
        {
        }

        /// <summary>
        /// Only the keys are compared, so two pairs with equal keys are equivalent whatever their
        /// CircuitComponent values.
        /// </summary>
        internal bool _Value_compare(GenericPair<string, CircuitComponent> _Left,
            GenericPair<string, CircuitComponent> _Right)
        {   // test if _Left < _Right
            return comp.Invoke(_Left.first, _Right.first);
        }

        public ComponentMap()
        {   // construct ordering compare object
            // Without a supplied predicate, keys are ordered by Module1.IsLessThan.
            comp = new BinaryDelegate<string, string, bool>(Module1.IsLessThan);
            _Multi = false;
        }
    }
}
