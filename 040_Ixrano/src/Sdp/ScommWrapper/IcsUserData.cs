/*
 * Holds one user-data entry built from a native ICS_UserData pointer: metadata properties are
 * read-only, Value raises PropertyChanged when it changes, and OldValue can hold a previous value.
 * An entry may expose an IcsEnum or an IxranoState interface; IsEnum and IsIxranoState report
 * whether each is present.
 */
using sops;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;


namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsUserData : INotifyPropertyChanged
    {
        /// <summary>
        /// This is an instance method, so an existing object is needed to call it; it returns a new
        /// wrapper and leaves this one unchanged.
        /// </summary>
        public unsafe IcsUserData MarshalAs(IntPtr from)
        {
            return (new IcsUserData((ICS_UserData*)from.ToPointer()));
        }

            public virtual event PropertyChangedEventHandler PropertyChanged;

            protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1) 
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler.Invoke(value0, value1);
                }
            }


        public string Unit
        {
            get
            {
                return _unit;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
        }

        public string DataType
        {
            get
            {
                return _dataType;
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                // String inequality compares contents, so assigning an equal string, such as "12"
                // again, raises no event.
                if (value != _value)
                {
                    _value = value;
                    raise_PropertyChanged(this, new PropertyChangedEventArgs("Value"));
                }
            }
        }

        private string _oldValue;
        public string OldValue
        {
            get
            {
                return _oldValue;
            }
            // Unlike Value, setting this raises no PropertyChanged event.
            set
            {
                _oldValue = value;
            }
        }

        public int Status
        {
            get
            {
                return _status;
            }
        }

        public bool IsIxranoState
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // True only when a state interface is set; GetStateInterface returns null
                // otherwise.
                return (_ixranoState != null) ? true : false;
            }
        }

        public bool IsEnum
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // True only when an enum interface is set; GetEnumInterface returns null
                // otherwise.
                return (_icEnum != null) ? true : false;
            }
        }

        /// <summary>
        /// Can return null; check IsEnum before using the result.
        /// </summary>
        public IcsEnum GetEnumInterface()
        {
            return _icEnum;
        }

        public IxranoState GetStateInterface()
        {
            return _ixranoState;
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so changes a caller makes to it are visible
        /// here.
        /// </summary>
        public byte[] RawData
        {
            get
            {
                return _rawData;
            }
        }

        private unsafe ICS_UserData* _userData = null;
        private IxranoState _ixranoState = null;
        private IcsEnum _icEnum = null;

        private byte[] _rawData;
        private string _unit;
        private string _name;
        private string _description;
        private string _dataType;
        private string _value;
        private string _pinNumber;
        private int _status;
        protected void NotifyPropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
