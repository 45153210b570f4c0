using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Ixrano.Sdp.MVVMFramework;
using msclr.interop;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsCommonEcu : IcsDefaultEcu, INotifyPropertyChanged
    {
        #region member variables
        /// <summary>
        /// The ecus error status
        /// </summary>
        private int _errorStatus;
        /// <summary>
        /// The common ecu this instance maps
        /// </summary>
        private unsafe ICS_CommonECU* _commonEcu;
        /// <summary>
        /// The ecus can address
        /// </summary>
        private byte _canAddress;
        /// <summary>
        /// Ecu Family, an applications logical view of the ecu, conveys information on what functional and value names are available
        /// </summary>
        private string _familyName;
        /// <summary>
        /// Ecu Name, the applications view of the controlled environment, or an subordinate ecu. i.e. EMS, CUMMINS, VOLVO and so on
        /// </summary>
        private string _ecuName;
        /// <summary>
        /// A vector of all functions that this ecu supports.
        /// </summary>
        private List<string> _allIoNames;
        /// <summary>
        /// A vector of all values that this ecu supports
        /// </summary>
        private List<string> _allValueNames;
        /// <summary>
        /// A vector of all groups connected to this ecu 
        /// </summary>

        private ObservableCollection<IcsFp> _icsFps;

        #endregion

        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void raise_PropertyChanged(object value0, global::System.ComponentModel.PropertyChangedEventArgs value1)
        {
            // The handler is copied to a local so that an unsubscribe on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            global::System.ComponentModel.PropertyChangedEventHandler local0 = this.PropertyChanged;
            if ( local0 != null )
                local0( value0, value1 );
        }

        #region constructor
        /// <summary>
        /// Static Marshall method that returns an IcsCommonEcu object that represents the native pointer.
        /// </summary>
        /// <param name="from"> native pointer to a ICS_CommonECU object that should be wrapped </param>
        /// <returns> an instance of this class that references the native object </returns>
        public static unsafe IcsCommonEcu Marshal(IntPtr from)
        {
            return new IcsCommonEcu((ICS_CommonECU*)from.ToPointer());
        }
        #endregion

        #region destructor
        /// <summary>
        /// Release resources from this instance.
        /// </summary>
        private void cleanup()
        {
            //Clear the collections

            _allIoNames.Clear();
            // The name lists are cleared with no null check, so cleanup throws if they were never
            // assigned. A second Dispose hits the same problem, because the first one sets them to
            // null.
            _allValueNames.Clear();
            _allIoNames = null;
            _allValueNames = null;


            // _icsFps may be null, since the setter accepts null, so it is checked before Clear.
            if (_icsFps != null)
            {
                _icsFps.Clear();
                _icsFps = null;
            }
        }

        #endregion

        #region properties
        /// <summary>
        /// Retrieves the family name from this ecu
        /// </summary>
        public string FamilyName
        {
            get { return _familyName; }
        }
        /// <summary>
        /// Retrieves the ecu name from this ecu
        /// </summary>
        public string EcuName
        {
            get { return _ecuName; }
        }
        /// <summary>
        /// Retrieves the Error Status for this ecu
        /// </summary>
        public int Error
        {
            get { return _errorStatus; }
        }
        /// <summary>
        /// Retrieve the can address used by this ecu
        /// </summary>
        public string CanAddress
        {
            // Convert.ToString on a byte gives plain decimal text, so an address of 0x1F is shown
            // as "31", not in hex.
            get { return Convert.ToString(_canAddress); }
        }

        #endregion

        /// <summary>
        /// Used directly by applications built on Standard Controls Services, returns information on how big the function respons will be and a specialists string
        /// describing the progress, ex. "Read 853 values, wrote information x to the truck"
        /// </summary>
        /// <param name="functionName"> The function to be executed </param>
        /// <param name="result"> the specialist string describing the progress, ex. "Read 853 values, wrote information x to the truck" </param>
        /// <returns> estimated number of bytes to be read from the truck </returns>
        public int ReadProgress(string functionName, out string result)
        {
            // This overload passes string.Empty as the third argument, so callers never supply
            // that parameter.
            return ReadProgress(functionName, out result, string.Empty);
        }

        public ObservableCollection<IcsFp> IcsFps
        {
            get { return _icsFps; }
            set
            {
                _icsFps = value;
                // The name must match the property name exactly, or bindings that listen for
                // "IcsFps" will not refresh.
                string value0 = "IcsFps";
                raise_PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(value0));
            }
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        protected override void Dispose(bool disposing)
        {
            if ( disposing ) {
                // The try/finally makes sure the base class still releases its state even if
                // cleanup throws.
                try
                {
                    this.cleanup();
                }
                finally
                {
                    base.Dispose( true );
                }
            } else {
                // The finalizer path does no managed cleanup here, because the collections may
                // already have been finalized; only the base class handles it.
                try
                {
                }
                finally
                {
                    base.Dispose( false );
                }
            }
        }
    }
}
