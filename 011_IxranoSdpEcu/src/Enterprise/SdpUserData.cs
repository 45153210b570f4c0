namespace Ixrano.Sdp.Ecu.Enterprise
{
    using Ixrano.Sdp.Ecu.Facade;
    using Ixrano.Sdp.ScommWrapper;

    /// <summary>
    /// Defines user data in ISdpUserData.
    /// </summary>
    /// <remarks> Created 2013-09-21 </remarks>
    public abstract class SdpUserData : ISdpUserData
    {
        /// <summary>
        /// userData contains info about what struct or what signal name that is wanted.
        /// When a userData is created a task is initialized to the socket so that the library
        /// later can call a callback. When the callback arrives not all userData are handled 
        /// because they do not own the task, instead they store the object that the task is
        /// for in the userData part of the task. Nice.
        /// </summary>
        /// <param name="userData">
        /// The user data.
        /// </param>
        /// <remarks> Created 2013-06-04 </remarks>
        internal SdpUserData(IcsUserData userData)
        {
            // The same IcsUserData object holds the read result, so Name and Value in ToString
            // always show its current state.
            UserData = userData;
        }

        /// <summary>
        /// The userData. This is the main object to store the result of the read. Only used internally in MIROTO,
        /// so should maybe not be exposed in the API.
        /// </summary>
        /// <remarks> Created 2013-08-07 </remarks>
        public IcsUserData UserData { get; private set; }

        /// <summary>
        /// Gets/sets the type.
        /// </summary>
        /// <remarks> Created 2013-06-04 </remarks>
        public ReadTypes Type { get; internal set; }

        /// <summary>
        /// Gets or sets the value indicating whether this object is read.
        /// </summary>
        /// <remarks> Created 2013-06-04 </remarks>
        public bool IsRead { get; internal set; }

        /// <summary>
        /// Gets or sets the value indicating whether this object is control.
        /// </summary>
        /// <remarks> Created 2013-06-04 </remarks>
        public bool IsControl { get; internal set; }

        /// <summary>
        /// Gets or sets the value indicating whether this object is write.
        /// </summary>
        /// <remarks> Created 2013-06-04 </remarks>
        public bool IsWrite { get; internal set; }

        /// <summary>
        /// Gets or sets the value indicating whether this object is reset.
        /// </summary>
        /// <remarks> Created 2013-06-04 </remarks>
        public bool IsReset { get; internal set; }

        /// <summary>
        /// Gets the value indicating whether this object has error.
        /// </summary>
        /// <remarks> Created 2012-06-04 </remarks>
        public bool HasError
        {
            // Any non-zero code counts as an error, negative codes included.
            get { return ErrorCode != 0; }
        }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        /// <remarks> Created 2013-06-04 </remarks>
        public long ErrorCode { get; internal set; }

        /// <summary>
        /// Gets or sets the IcsError.
        /// </summary>
        /// <remarks> Created 2013-06-04 </remarks>
        public IcsError Error { get; internal set; }

        /// <summary>
        /// On a Tostring the object is displayed.
        /// </summary>
        /// <returns>
        /// String format of the object.
        /// </returns>
        /// <remarks> Created 2013-06-04 </remarks>
        public override string ToString()
        {
            // Every type other than ReadIo is labelled as a value read.
            string actionStr = Type == ReadTypes.ReadIO ? "ReadIO    :" : "ReadValue :";

            if (HasError)
            {
                string format = "{0} {1} Value: {2} ErrorCode: {3} What: {4}";
                // On error the text needs Error to be set as well; a non-zero ErrorCode with a
                // null Error throws here.
                return string.Format(format, actionStr, UserData.Name, UserData.Value, Error.ErrorCode, Error.What);
            }

            return string.Format("{0} {1} Value: {2} ", actionStr, UserData.Name, UserData.Value);
        }
    }
}
