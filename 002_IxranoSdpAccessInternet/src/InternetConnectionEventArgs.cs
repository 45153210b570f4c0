namespace Ixrano.Sdp.AccessInternet 
{
    using System;
    /// <summary>
    /// Event argument of Internet Connection
    /// </summary>
    public class InternetConnectionEventArgs : EventArgs
    {
        #region Public member

        /// <summary>
        /// New Value
        /// </summary>
        public bool NewValue; 

        /// <summary>
        /// Old value
        /// </summary>
        public bool OldValue; 
        #endregion
    }
}
