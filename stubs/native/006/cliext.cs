// Stands for the STL/CLR template instantiations (cliext headers: vector_impl<Column^>, list<String^>
// with its node and iterators, and the lists the place controller and registry hold) that the C++/CLI
// compiler generated into the original assembly and the commit does not hold: only the members the
// decompiled code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using Ixrano.Sdp.Circuit.User;

/// <summary>cliext::impl::vector_impl&lt;Column^&gt;: a growable array of columns.</summary>
internal class ji : ICloneable, IEnumerable
{
    private List<Column> _Myarray;

    public ji()
    {
        _Myarray = new List<Column>();
    }

    public ji(ji _Right)
    {
        _Myarray = new List<Column>(_Right._Myarray);
    }

    internal int _Mysize
    {
        get { return _Myarray.Count; }
    }

    public Column this[int _Pos]
    {
        get { return _Myarray[_Pos]; }
        set { _Myarray[_Pos] = value; }
    }

    public Column at(int _Pos)
    {
        return _Myarray[_Pos];
    }

    public void insert_n(int _Where, int _Count, Column _Val)
    {
        for (int _Num = 0; _Num < _Count; ++_Num)
            _Myarray.Insert(_Where, _Val);
    }

    public void erase_n(int _First, int _Last)
    {
        _Myarray.RemoveRange(_First, _Last - _First);
    }

    public virtual object Clone()
    {
        return new ji(this);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return _Myarray.GetEnumerator();
    }
}

namespace cliext
{
    /// <summary>The place controller's list of placed targets.</summary>
    internal class PlaceTargetList
    {
    }

    /// <summary>The registry's list of entries.</summary>
    internal class RegistryList
    {
    }

    /// <summary>cliext::list&lt;String^&gt;::iterator.</summary>
    internal struct ClrIterator
    {
        internal Implementation.ClrNode _Mynode;
    }

    /// <summary>cliext::list&lt;String^&gt;::const_iterator.</summary>
    internal struct ClrRange
    {
        internal Implementation.ClrNode _Mynode;
    }

    namespace Implementation
    {
        /// <summary>cliext::impl::list_node&lt;String^&gt;.</summary>
        internal class ClrNode
        {
            internal ClrNode _Next;
            internal string _Value;

            public ClrNode next_node()
            {
                return _Next;
            }
        }
    }
}
