using System;
using System.Collections;
using System.Runtime.InteropServices;
using Smapi.Utils;

namespace Smapi.Types
{
    /// <summary>
    /// Implementation to wrap native SCommApi IUserDataBlock interface. 
    /// Containing functions to enumerate the collected <see cref="ICUserData"/>s.
    /// </summary>
    internal partial class CUserDataBlock : BlockObjectBase, ICUserDataBlock
    {
        /// <summary>
        /// If the value is set to 'True' the <see cref="CBlockEnumerator.MoveNext"/> function will
        /// throw an exception.
        /// </summary>
        private bool _isDirty;


        /// <summary>
        /// Enabling the possibility for a 'forward only cursor'.
        /// </summary>
        protected class CBlockEnumerator : IEnumerator
        {
            /// <summary>
            /// The enumerator reads live data from the block; it holds no copy of the items.
            /// </summary>
            protected CUserDataBlock _collection;
            protected int _position;


            /// <summary>
            /// Creates an enumerator positioned before the first item.
            /// </summary>
            public CBlockEnumerator(CUserDataBlock collection)
            {
                _collection = collection;
                // -1 is before the first item; Current throws until MoveNext has been called.
                _position = -1;
            }


            /// <summary>
            /// Increment the counter.
            /// Returns true on success, false at the end.
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            public virtual bool MoveNext()
            {
                // If the dirty flag has been set since GetEnumerator, iteration fails with this
                // exception.
                if (_collection.IsDirty)
                {
                    throw new InvalidOperationException("Collection has changed, get new Enumerator");
                }

                ++_position;
                
                // Size is read on every step, so the bound follows the block's current size.
                bool _isMore = _position < _collection.Size;
                return _isMore;
            }


            /// <summary>
            /// Gets the actual item 'cursor'.
            /// </summary>
            /// <value>Requested collection entry</value>
            public virtual Object Current
            {
                get
                {
                    // Both bounds are checked, so before the start and past the end both throw.
                    if (0 <= _position)
                    {
                        int _size = _position;
                        if (_size < _collection.Size)
                        {
                            return _collection.GetVal(_size);
                        }
                    }

                    throw new System.InvalidOperationException("Collection index out of bounds");
                }
            }


            /// <summary>
            /// Move back to the beginning.
            /// </summary>
            public virtual void Reset()
            {
                if (_collection.IsDirty)
                {
                    throw new InvalidOperationException("Collection has changed, get new Enumerator");
                }

                _position = -1;
            }
        }


        /// <summary>
        /// Hook for additional handling when disposing.
        /// </summary>
        private void Dispose_OnInvoke([MarshalAs(UnmanagedType.U1)] bool disposing) 
        {
        }


        /// <summary>
        /// Hook for additional handling when finalizing.
        /// </summary>
        private void Finalize_OnInvoke() 
        {
        }
        /// <summary>
        /// No bounds check here; GetVal receives pos as given.
        /// </summary>
        public virtual ICUserData this[int pos] 
        {
            get
            {
                return this.GetVal(pos);
            }
        }
        
        /// <summary>
        /// Get a new enumerator for iteration.
        /// Sets the user block in a not dirty state.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            // Clearing the flag makes enumerators created earlier valid again as well.
            IsDirty = false;
            return new CBlockEnumerator(this);
        }


        /// <summary>
        /// Gets or sets whether the user block is in a dirty state.
        /// </summary>
        protected bool IsDirty 
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool _result;
                try
                {
                    // Locks on this instance, so outside code locking the same block contends for
                    // this flag.
                    System.Threading.Monitor.Enter(this);
                    _result = _isDirty;
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }

                return _result;
            }

            set
            {
                try
                {
                    System.Threading.Monitor.Enter(this);
                    _isDirty = value;
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }


        /// <summary>
        /// Releases the user data block object.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Dispose_OnInvoke(disposing);
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else 
            {
                try
                {
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
