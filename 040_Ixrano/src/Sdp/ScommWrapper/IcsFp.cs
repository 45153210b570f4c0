/*
 * Describes one item taken from a native sops IEcu.IFp structure: the constructor keeps the sops
 * pointer and an address byte, then hands the IFp pointer to InitIcsFpFromFp. All members except
 * PropertyValue are read-only views of private fields, and IsUpdated returns a flag that starts as
 * false.
 */
using System;
using sops;
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsFp : IDisposable
    {
        /// <summary>
        /// The sops pointer and address are stored before InitIcsFpFromFp runs, so both are already
        /// set when it is called.
        /// </summary>
        public unsafe IcsFp(global::sops.IEcu.IFp* fp, global::sops.ISops* sops, byte address)
        {
            _sops = sops;
            _address = address;
            InitIcsFpFromFp(fp);
        }

        private void ReleaseManagedResources()
        {
        }

        /// <summary>
        /// Only the disposing path does any work, and the routine it calls is empty.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool disposing)
        {
            if (disposing)
            {
                ReleaseManagedResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
        }

        public string FingerPrint
        {
            get
            {
                return _fingerPrint;
            }
        }

        public string Resolution
        {
            get
            {
                return _resolution;
            }
        }

        public ushort Status
        {
            get
            {
                return _status;
            }
        }

        public ushort Type
        {
            get
            {
                return _type;
            }
        }

        public string Unit
        {
            get
            {
                return _unit;
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
        }

        /// <summary>
        /// Returns the stored array itself, so changes a caller makes to its elements also change
        /// this object's Range.
        /// </summary>
        public string[] Range
        {
            get
            {
                return _range;
            }
        }

        /// <summary>
        /// The U1 attribute marshals the bool as a single byte when it crosses into native code.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsUpdated()
        {
            return _isUpdated;
        }

        /// <summary>
        /// The only property with a setter; it raises no PropertyChanged event.
        /// </summary>
        public string PropertyValue
        {
            get
            {
                return _propertyValue;
            }

            set
            {
                _propertyValue = value;
            }
        }

        private string _propertyValue = null;
        private bool _isUpdated = false;

        private unsafe sops.ISops* _sops = null;
        private byte _address;
        private string _name;
        private string _value;

        private ushort _status;
        private ushort _type;
        private string _description;
        private string _unit;
        private string _resolution;
        private string _defaultValue;
        private string _fingerPrint;
        private string[] _range;
    }
}
