using Ixrano.Sdp.Scomm.Resource;

namespace Ixrano.Sdp.Scomm.Enterprise.Error
{
    /// <summary>
    /// Contains error information available for clients
    /// </summary>
    public class ExternalErrorInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalErrorInformation"/> class.
        /// </summary>
        internal ExternalErrorInformation()
        {
            // The no-argument form gives an empty instance: no name, an empty description,
            // NoAction, and an empty InternalErrorInformation.
            InternalErrorInformation = new InternalErrorInformation();
            Action = Error.Action.NoAction;
            Name = null;
            Description = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalErrorInformation"/> class.
        /// </summary>
        /// <param name="externalErrorCode">The external error code.</param>
        internal ExternalErrorInformation(ExternalErrorCode externalErrorCode)
        {
            InternalErrorInformation = new InternalErrorInformation(externalErrorCode.InternalErrorCode);
            Action = MapActionToEnum(externalErrorCode.Action);
            Name = externalErrorCode.Name;
            // A null or empty resource description falls back to the internal error's description,
            // so an external entry can borrow its text from the linked internal code.
            if (string.IsNullOrEmpty(externalErrorCode.Description))
            {
                Description = InternalErrorInformation.Description;
            } else
            {
                Description = externalErrorCode.Description;
            }
        }

        /// <summary>
        /// Gets the action.
        /// </summary>
        /// <value>
        /// The action.
        /// </value>
        public Action Action { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public long? Name { get; private set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; private set; }

        /// <summary>
        /// Gets the internal error information.
        /// </summary>
        /// <value>
        /// The internal error information.
        /// </value>
        public InternalErrorInformation InternalErrorInformation { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </value>
        public bool IsEmpty
        {
            get
            {
                // Emptiness depends only on Description; an instance with a Name or an Action but
                // no text still counts as empty.
                return string.IsNullOrEmpty(Description);
            }
        }

        /// <summary>
        /// Maps the client action resource file enums to this type.
        /// </summary>
        /// <param name="action">The client action.</param>
        public static Action MapActionToEnum(string action)
        {
            // Matching is exact and case-sensitive. An unknown string, or null, maps to NoAction,
            // the same as "NO_ACTION", so a misspelled resource value goes unnoticed.
            switch (action)
            {
                case "NO_ACTION":
                    return Error.Action.NoAction;
                case "RESEND":
                    return Error.Action.Resend;
                case "WAIT_RESEND":
                    return Error.Action.WaitResend;
                case "RESTORE":
                    return Error.Action.Restore;
                case "RESTORE_RESEND":
                    return Error.Action.RestoreResend;
                default:
                    return Error.Action.NoAction;
            }
        }

        #region Translation of error code
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // An empty instance delegates to the internal information, so ToString never returns
            // an empty description from this level.
            if (IsEmpty) 
            {
                return InternalErrorInformation.ToString();
            }
            return Description;
        }
        #endregion
    }
}
