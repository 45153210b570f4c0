namespace Ixrano.Sdp.Product.User
{
    /// <summary>
    /// Class used to write a message to a log.
    /// </summary>
    public class Message
    {
        #region Member Variables
        /// <summary>
        /// Plain holder with no change notification; edits made after it is added to a log list are
        /// not shown by the view.
        /// </summary>
        private string _header;     // Message header
        private string _msg;        // Message string
        #endregion

        #region Properties

        public string Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public string Msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        #endregion

    }
}
