using System;

namespace Ixrano.Sdp.Scomm.Enterprise.Error
{
    /// <summary>
    /// Holds information about an internal error. 
    /// </summary>
    public class InternalErrorInformation
    {
        internal InternalErrorInformation()
        {
            Name = String.Empty;
            Description = String.Empty;
            Id = InternalErrorId.InternalSwError;
        }

        /// <summary>
        /// When the code has no Id, Id keeps its default enum value rather than InternalSwError as
        /// in the parameterless constructor.
        /// </summary>
        internal InternalErrorInformation(Resource.InternalErrorCode internalErrorCode)
        {
            Name = internalErrorCode.Name;
            Description = internalErrorCode.Description;

            if (internalErrorCode.Id != null)
            {
                Id = (InternalErrorId)(int)internalErrorCode.Id.Value;
            }
        }

        public string Name { get; private set; }
        public string Description { get; private set; }
        public InternalErrorId Id { get; private set; }

        /// <summary>
        /// Only Description decides emptiness, so an error with a name but no description counts as
        /// empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // We have an empty error if the description is empty
                return String.IsNullOrEmpty(Description);
            }
        }

        /// <summary>
        /// Gets the string representation of the error information. 
        /// </summary>
        /// <returns>Returns the name and description of the error.</returns>
        public override string ToString()
        {
            // Always emits the separator, so an empty error still gives " - " with blank parts.
            return Name + (" - " + Description);
        }
    }
}
