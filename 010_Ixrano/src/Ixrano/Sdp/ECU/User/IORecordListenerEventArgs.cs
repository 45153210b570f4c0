/*
 * Carries one boxed value type to event handlers; the constructor stores it through the Value
 * setter, and handlers can read or replace it.
 */
using System;

namespace Ixrano.Sdp.ECU.User
{
    public class IORecordListenerEventArgs : EventArgs
    {
        private ValueType _value;

        public IORecordListenerEventArgs(ValueType value)
        {
            Value = value;
        }

        public ValueType Value
        {
            get
            {
                return _value;
            }
            set
            {
                this._value = value;
            }
        }
    }
}
