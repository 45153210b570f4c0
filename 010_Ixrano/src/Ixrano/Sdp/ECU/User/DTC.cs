using System;
using System.Collections.Generic;

using ecu.ent;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// Summary description for DTC
    /// </summary>
    public partial class DTC : IDTC
    {
        #region Private fields
        
        private int _id;

		private int _occurCount;

        private string _uniqueIdentity;

        private string _identityAsDecimal;

		private string _identityAsHex;

        private string _heading;

        private string _description;

        private string _faultDescription;

        private string _cause;

        private string _notes;

        private string _measures;

		private DateTime _localTimestamp;

        private DateTime _utcTimestamp;

        private string _serverName;

        private bool _isActive;

        private bool _isPrimary;

        private bool _isReadStatusDTC;

		private List<string> _ioNames;

		private IServer _server;

        #endregion

        /// <summary>
        /// Create an instances of type <see cref="DTC"/>.
        /// </summary>
        /// <param name="id">The instances identity in the collection.</param>
        /// <param name="occurCount">How many times the DTC have occured since last erase.</param>
		/// <param name="isActive">If the DTC is active or not.</param>
		/// <param name="dtc">Native pointer to the original DTC.</param>
        public unsafe DTC(int id, int occurCount, string uniqueIdentity, string identityAsDecimal, 
                   string identityAsHex, string heading, string description, string faultDescription, 
                   string cause, string notes, string measures, DateTime localTimestamp, 
                   DateTime utcTimestamp, String serverName, bool isActive, bool isPrimary, 
                   bool isSpecifiedForSurveillance, ICollection<string> ioNames, 
                   IServer server, ecu.IDtc* dtc)
        {
            ID = id;
            OccurCount = occurCount;
            UniqueIdentity = uniqueIdentity;
            IdentityAsDecimal = identityAsDecimal;
            IdentityAsHex = identityAsHex;
            Heading = heading;
            Description = description;
            FaultDescription = faultDescription;
            Cause = cause;
            Notes = notes;
            Measures = measures;
            LocalTimestamp = localTimestamp;
            UtcTimestamp = utcTimestamp;
            ServerName = serverName;
            IsActive = isActive;
            IsPrimary = isPrimary;
            // The isSpecifiedForSurveillance argument is stored as IsReadStatusDTC.
            IsReadStatusDTC = isSpecifiedForSurveillance;
            // Goes through the IONames setter, so the caller's collection is copied and a null
            // argument becomes an empty list.
            IONames = ioNames;
            this.Server = server;
            // Stored as given; this class never frees it, so the native DTC must stay valid while
            // NativePtr may be read.
            _nativeDTC = dtc;
        }

        /// <summary>
        /// Sets every string to empty and both timestamps to DateTime.MinValue, so readers need no
        /// null checks; Server stays null.
        /// </summary>
        public unsafe DTC()
        {
            UniqueIdentity = string.Empty;
            IdentityAsDecimal =  string.Empty;
            IdentityAsHex = string.Empty;
            Heading = string.Empty;
            Description = string.Empty;
            FaultDescription = string.Empty;
            Cause = string.Empty;
            Notes = string.Empty;
            Measures = string.Empty;
            LocalTimestamp = DateTime.MinValue;
            UtcTimestamp = DateTime.MinValue;
            ServerName = string.Empty;
            // Assigned to the field directly; the setter would give the same empty list.
            _ioNames = new List<string>();
            this.Server = null;
            _nativeDTC = null;
        }

        #region Public Properties

        /// <summary>
        /// Get or set the id property.
        /// </summary>
        /// <value>A value of type System.Int32.</value>
        public virtual int ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

		/// <summary>
		/// Get or set the OccurCount.
		/// </summary>
		/// <value>
		/// A value of type System.Int32.
		/// </value>
		public virtual int OccurCount
		{
			get
			{
				return _occurCount;
			}
			set
			{
				_occurCount = value;
			}
		}

        /// <summary>
        /// Get or set the uniqueIdentity property.
        /// </summary>
        /// <value>A value of type string.</value>
        public virtual string UniqueIdentity
        {
            get
            {
                return _uniqueIdentity;
            }
            set
            {
                _uniqueIdentity = value;
            }
        }

		/// <summary>
		/// Get or set the IdentityAsDecimal.
		/// </summary>
		/// <value>
		/// A value of type System.String.
		/// </value>
		public virtual string IdentityAsDecimal
		{
			get
			{
				return _identityAsDecimal;
			}
			set
			{
				_identityAsDecimal = value;
			}
		}

		/// <summary>
		/// Get or set the identityAsHex.
		/// </summary>
		/// <value>
		/// A value of type System.String.
		/// </value>
		public virtual string IdentityAsHex
		{
			get
			{
				return _identityAsHex;
			}
			set
			{
				_identityAsHex = value;
			}
		}

        /// <summary>
        /// Get or set the heading property.
        /// </summary>
        /// <value>A value of type string.</value>
        public virtual string Heading
        {
            get
            {
                return _heading;
            }
            set
            {
                _heading = value;
            }
        }

        /// <summary>
        /// Get or set the description property.
        /// </summary>
        /// <value>A value of type string.</value>
        public virtual string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// Get or set the faultDescription property.
        /// </summary>
        /// <value>A value of type string.</value>
        public virtual string FaultDescription
        {
            get
            {
                return _faultDescription;
            }
            set
            {
                _faultDescription = value;
            }
        }

        /// <summary>
        /// Get or set the cause property.
        /// </summary>
        /// <value>A value of type string.</value>
        public virtual string Cause
        {
            get
            {
                return _cause;
            }
            set
            {
                _cause = value;
            }
        }

        /// <summary>
        /// Get or set the notes property.
        /// </summary>
        /// <value>A value of type string.</value>
        public virtual string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                _notes = value;
            }
        }

        /// <summary>
        /// Get or set the measures property.
        /// </summary>
        /// <value>A value of type string.</value>
        public virtual string Measures
        {
            get
            {
                return _measures;
            }
            set
            {
                _measures = value;
            }
        }

        /// <summary>
        /// Get or set the LocalTimestamp.
        /// </summary>
        /// <value>
        /// A value of type System.DateTime.
        /// </value>
        public virtual DateTime LocalTimestamp
        {
            get
            {
                return _localTimestamp;
            }
            set
            {
                _localTimestamp = value;
            }
        }

        /// <summary>
        /// Get or set the utcTimestamp property.
        /// </summary>
        /// <value>A value of type DateTime.</value>
        public virtual DateTime UtcTimestamp
        {
            get
            {
                return _utcTimestamp;
            }
            set
            {
                _utcTimestamp = value;
            }
        }

        /// <summary>
        /// Get or set the serverName property.
        /// </summary>
        /// <value>A value of type string.</value>
        public virtual string ServerName
        {
            get
            {
                return _serverName;
            }
            set
            {
                _serverName = value;
            }
        }

        /// <summary>
        /// Get the isActive property.
        /// </summary>
        /// <value>A value of type bool.</value>
        public virtual bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                _isActive = value;
            }
        }

        /// <summary>
        /// Get the isPrimary property.
        /// </summary>
        /// <value>A value of type bool.</value>
        public virtual bool IsPrimary
        {
            get
            {
                return _isPrimary;
            }
            set
            {
                _isPrimary = value;
            }
        }

        /// <summary>
        /// Get the isReadStatusDTC property.
        /// </summary>
        /// <value>A value of type bool.</value>
        public virtual bool IsReadStatusDTC
        {
            get
            {
                return _isReadStatusDTC;
            }
            set
            {
                _isReadStatusDTC = value;
            }
        }

        /// <summary>
        /// Get or set the IONames.
        /// </summary>
        /// <value>
        /// A value of type System.Collections.Generic.ICollection.
        /// </value>
        public virtual ICollection<string> IONames
        {
            get 
            { 
                return _ioNames; 
            }
            set 
            {
                // Always builds a new list, so later changes to the caller's collection are not
                // seen here, and a null value leaves an empty list, never null.
                _ioNames = new List<string>();
                
                if (value != null)
                {
                    // Duplicates and order are kept as enumerated.
                    foreach (string ioName in value)
                    {
                        _ioNames.Add(ioName);
                    }
                }
            }
        }

        /// <summary>
        /// Get or set the server property.
        /// </summary>
        /// <value>A value of type IServer.</value>
        public virtual IServer Server
        {
            get
            {
                return _server;
            }
            set
            {
                _server = value;
            }
        }

		/// <summary>
		/// If the DTC has freez frames or not
		/// </summary>
		/// <value>
		/// A value of type System.Boolean.
		/// </value>
		public virtual bool HasFreezFrames
		{
			// Throws NullReferenceException when Server is null, as it is after the parameterless
			// constructor.
			get { return Server.HasFreezeFrames; }
		}

        public override string ToString()
        {
            // For example ServerName "S1" with ID 4 gives "S1 4"; an empty ServerName gives " 4".
            return ServerName + " " + ID;
        }
        #endregion

        private unsafe ecu.IDtc* _nativeDTC;

		/// <value>A value of type System.IntPtr.</value>
		public virtual unsafe IntPtr NativePtr
        {
            // Gives IntPtr.Zero when no native DTC was passed in, for example after the
            // parameterless constructor.
            get { return new System.IntPtr(_nativeDTC); }
        }
    }
}
