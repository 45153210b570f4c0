using System;
using Ixrano.Sdp.Scomm.Resource;
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.LogHandler;

namespace Ixrano.Sdp.Scomm.Enterprise.Error
{
    /// <summary>
    /// A container class for error information.
    /// Contains both information from scomm, but also if there is more detailed information
    /// characterized from this class. 
    /// </summary>
    public class SdpErrorInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SdpErrorInformation"/> class.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        internal SdpErrorInformation(int errorCode)
        {
            // Lookup by error code comes first; a missing entry leaves an empty
            // ExternalErrorInformation, so the property is never null after construction.
            ClientAction = ClientAction.NoAction;
            ScommErrorInformation = new ScommErrorInformation(errorCode);
            CreateExternalErrorInformation(errorCode);
            if (ExternalErrorInformation == null)
            {
                ExternalErrorInformation = new ExternalErrorInformation();
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SdpErrorInformation"/> class.
        /// </summary>
        /// <param name="icsError">The ics error.</param>
        internal SdpErrorInformation(IcsError icsError)
        {
            ClientAction = ClientAction.NoAction;
            ScommErrorInformation = new ScommErrorInformation(icsError);
            // The specific code wins over its group: group information is looked up only when the
            // code itself has no external entry.
            CreateExternalErrorInformation(icsError.ErrorCode);
            if (ExternalErrorInformation == null)
            {
                CreateErrorGroupInformation(icsError);
            }
            // Group lookup can also find nothing or return early, so this second check keeps
            // ExternalErrorInformation non-null.
            if (ExternalErrorInformation == null)
            {
                ExternalErrorInformation = new ExternalErrorInformation();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SdpErrorInformation"/> class.
        /// </summary>
        public SdpErrorInformation(ExternalErrorInformation externalErrorInformation, int errorCode)
        {
            // Unlike the internal constructors, this one keeps the argument as given, so
            // ExternalErrorInformation is null here if the caller passes null.
            ScommErrorInformation = new ScommErrorInformation(errorCode);
            ExternalErrorInformation = externalErrorInformation;
            ClientAction = ClientAction.NoAction;
        }
        /// <summary>
        /// Gets a value indicating whether this instance has error.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has error; otherwise, <c>false</c>.
        /// </value>
        public bool HasError 
        {
            get
            {
                return ScommErrorInformation.HasError;
            }
        }
        /// <summary>
        /// Gets a value indicating whether this instance has information
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has information ; otherwise, <c>false</c>.
        /// </value>
        public bool HasInformation
        {
            get
            {
                // True when either the external description or the internal information has
                // content; a null ExternalErrorInformation throws here.
                return (!ExternalErrorInformation.IsEmpty || 
                        !ExternalErrorInformation.InternalErrorInformation.IsEmpty);
            }
        }

        /// <summary>
        /// Gets the internal id.
        /// </summary>
        /// <value>
        /// The internal id.
        /// </value>
        public InternalErrorId InternalId
        {
            get
            {
                return ExternalErrorInformation.InternalErrorInformation.Id;
            }
        }

        /// <summary>
        /// Gets the scomm error information.
        /// </summary>
        /// <value>
        /// The scomm error information.
        /// </value>
        public ScommErrorInformation ScommErrorInformation { get; private set; }

        /// <summary>
        /// Gets the external error information.
        /// </summary>
        /// <value>
        /// The external error information.
        /// </value>
        public ExternalErrorInformation ExternalErrorInformation { get; private set; }

        /// <summary>
        /// Gets the client action.
        /// </summary>
        /// <value>
        /// The client action.
        /// </value>
        public ClientAction ClientAction { get; internal set; }

        /// <summary>
        /// Creates the external error information.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        private void CreateExternalErrorInformation(int errorCode)
        {
            ExternalErrorCode externalError = ResourceManager.Instance.GetExternalErrorCode(errorCode);
            if (externalError != null)
            {
                ExternalErrorInformation = new ExternalErrorInformation(externalError);
            }
        }
        /// <summary>
        /// Creates the error group information.
        /// </summary>
        /// <param name="icsError">The ics error.</param>
        private void CreateErrorGroupInformation(IcsError icsError)
        {
            // E_NOTIMPL in error group 3 is treated as a Scomm system error and gets no group
            // information, so the caller falls back to an empty ExternalErrorInformation.
            const uint E_NOTIMPL = 0x80004001;
            if(icsError != null && 
                icsError.ErrorCode == unchecked((int)E_NOTIMPL) && 
                icsError.ErrorGroup == 3)
            {
                // SYSTEM error in Scomm.
                return;
            }

            // The group comes from ScommErrorInformation, not from icsError directly, so it
            // depends on that object having been built first in the constructor.
            ExternalErrorCode externalError = 
                    ResourceManager.Instance.GetExternalErrorCodeGroup(Convert.ToInt32(ScommErrorInformation.ErrorGroup));
            if (externalError != null)
            {
                ExternalErrorInformation = new ExternalErrorInformation(externalError);
            }
        }

        #region Translation of error code

        /// <summary>
        /// Logs the error internally
        /// </summary>
        public void LogInformation()
        {
            Log.WriteErrorLogEvent(ScommErrorInformation.ToString());
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get
            {
                // The external description wins when present; otherwise the raw Scomm text is
                // shown, so a description is always available.
                string description = ExternalErrorInformation.Description;
                if(!string.IsNullOrEmpty(description))
                {
                    return description;
                }
                return ScommErrorInformation.ToString();
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return ScommErrorInformation.ToString();
        }
        #endregion

        /// <summary>
        /// Creates the failed sdp error information. 
        /// Used as default error information when a operation fails.
        /// </summary>
        public static readonly SdpErrorInformation FailedSdpErrorInformation = new SdpErrorInformation(-1);
        /// <summary>
        /// Creates the ok sdp error information. 
        /// Used as default error information when a operation success.
        /// </summary>
        public static readonly SdpErrorInformation OkSdpErrorInformation = new SdpErrorInformation(0);
    }
}
