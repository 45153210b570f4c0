using System;

namespace Ixrano.Sdp.ECU
{
    /// <summary>
    /// Carries the outcome of an activation condition check; State and Exception are set
    /// independently, so a false State can come with a null Exception.
    /// </summary>
    public class ConditionStateChangedEventArgs : System.EventArgs
    {        
        private bool state;
        private Exception e;

        public ConditionStateChangedEventArgs(bool state, Exception e)
        {
            this.State = state;
            this.Exception = e;
        }

        /// <summary>
        /// Gets or sets the read attemt state.
        /// </summary>
        /// <value><c>true</c> if ok; <c>false</c> otherwise.</value>
        public bool State
        {
            get { return state; }
            set { state = value; }
        }

        public Exception Exception
        {
            get { return e; }
            set { e = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is OK.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is OK; otherwise, <c>false</c>.
        /// </value>
        public bool IsOK
        {
            // Depends only on Exception, not on State, so a false State with no exception still
            // counts as OK.
            get { return null == Exception; }
        }
    }
}
