using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using Ixrano.Sdp.EventBroker;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// Interaction logic for ConnectionInfo.xaml
    /// </summary>
    public partial class ConnectionInfo : Window, IDisposable
    {
        /// <summary>
        /// Shared window returned by CreateInstance; Dispose clears it so the next call builds a
        /// new window.
        /// </summary>
        private static ConnectionInfo _instance = null;
        /// <summary>
        /// The first click opens the window with ShowDialog, and later clicks only make it visible
        /// again, because closing only hides it.
        /// </summary>
        private Boolean _isShow;

        private bool _disposed;

        private ConnectionInfo()
        {
            InitializeComponent();

            // 
            // When a sub system is creating a sub menu in the plugin which has the same name 
            // with the one is created by the product framework, the sub system must remember 
            // to remove those handlers just like the following codes has done.
            //
            MenuEvents.MenuItems["MainMenuViewConnectionInfo"].Clicked += ConnectionInfo_Clicked;
            // The window is disposed when a job type ends.
            EventManager.Event<EventArgs>("Job.JobTypeEnded").Activated += ConnectionInfo_Activated;

            // The menu item stays enabled only while an instance exists; Dispose disables it
            // again.
            MenuEvents.MenuItems["MainMenuViewConnectionInfo"].IsEnabled = true;

            Title = UIResources.Get<string>("Application", "MenuItemConnectionInfo");
            // CenterOwner needs an owner, so the main window is set before the startup location.
            Owner = System.Windows.Application.Current.MainWindow;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        void ConnectionInfo_Activated(object sender, EventArgs e)
        {
            Dispose();
        }

        void ConnectionInfo_Clicked(object sender, EventArgs e)
        {
            if (_isShow)
            {
                Visibility = Visibility.Visible;
            }
            else
            {
                ShowDialog();
                _isShow = true;
            }
        }

        ///<summary>
        /// Creates an instance of this class.
        ///</summary>
        public static ConnectionInfo CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new ConnectionInfo();
            }
            return _instance;
        }

        #region IDisposable Members

        ///<summary>
        /// Releases all resource used by this object.
        ///</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls do nothing, so handlers are removed and the menu item disabled only
            // once.
            if (!_disposed)
            {
                if (disposing)
                {
                    MenuEvents.MenuItems["MainMenuViewConnectionInfo"].Clicked -= ConnectionInfo_Clicked;
                    EventManager.Event<EventArgs>("Job.JobTypeEnded").Activated -= ConnectionInfo_Activated;

                    MenuEvents.MenuItems["MainMenuViewConnectionInfo"].IsEnabled = false;

                    _instance = null;
                }

                _disposed = true;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Updates the text information in the scroller.
        /// </summary>
        /// <param name="flowDocument">A document which contains the new information</param>
        public void UpdateTextInfo(FlowDocument flowDocument)
        {
            // Replaces the whole document rather than appending to it.
            _textInfo.Document = flowDocument;
        }
        #endregion

        #region Event handlers

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Instead of closing this window, hide it to make it visible again
            // if it is needed.
            e.Cancel = true;
            this.Visibility = Visibility.Collapsed;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        #endregion
    }
}
