/*
 * Holds the texts of an about view as plain settable properties with no change notification;
 * ApplicationModelWrapper.ShowAbout creates one, fills AboutText, shows it in a message box and
 * then disposes it.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Application.User
{
    public class AboutSDP3ToolWrapper : ModelWrapper
    {
        #region Wrapper Variables

        private string _aboutText;
        private string _copyrightText;
        private string _expirationDate;

        #endregion

        #region Wrapper Properties

        public string AboutText
        {
            get { return _aboutText; }
            set { _aboutText = value; }
        }

        public string CopyrightText
        {
            get { return _copyrightText; }
            set { _copyrightText = value; }
        }

        public string ExpirationDate
        {
            get { return _expirationDate; }
            set { _expirationDate = value; }
        }


        #endregion 

        /// <summary>
        /// Both branches end in a finally that passes the same disposing flag on to ModelWrapper,
        /// so the base cleanup runs even if code added to the try blocks throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
