/*
 * Wires the WPF application to two named external events that request its termination, and exposes
 * start-up steps that the caller invokes separately. The constructor subscribes EndApplication to
 * both events, and the finalizer removes those handlers. Each event carries a bool that chooses
 * between an immediate shutdown and a shutdown through the main window. IsApplicationShuttingDown
 * is raised before either path runs, so other code can check it.
 */
using System.Windows;
using Ixrano.Sdp.Authorizer.AuthorizerUI;
using Ixrano.Sdp.EventBroker;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp
{
    // Bootstrap initialization 
    class BootStrapper
    {
        public BootStrapper()
        {
            SuscribeForExternalEvents();
        }

        ~BootStrapper()
        {
            UnsuscribeForExternalEvents();
        }

        /// <summary>
        /// Only EndApplication sets this, and nothing sets it back to false.
        /// </summary>
        public bool IsApplicationShuttingDown { get; private set; }

        public void LogSystemInfo()
        {
            new SystemInfo();
        }

        public void InitializeApplication()
        {
            // to trigger construction of UserManager
            AuthorizerUserManager.Instance.StartAuthorization();
        }

        #region Event suscription administration

        private void SuscribeForExternalEvents()
        {
            // Event for kill switch, situations where use Application.Shutdown() is not possible, fe due to modal window blocking Main()
            EventManager.Event<GenericEventArgs<bool>>("Authorizer.EndSDP3Application").Activated += EndApplication;
            EventManager.Event<GenericEventArgs<bool>>("Job.EndSDP3Application").Activated += EndApplication;
        }

        private void UnsuscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<bool>>("Authorizer.EndSDP3Application").Activated -= EndApplication;
            EventManager.Event<GenericEventArgs<bool>>("Job.EndSDP3Application").Activated -= EndApplication;
        }

        // This happens in user interface thread
        private void EndApplication(object sender, GenericEventArgs<bool> e)
        {
            IsApplicationShuttingDown = true;
            var forceClosing = e.Value;

            // A false value prefers closing the main window, which under OnMainWindowClose ends
            // the application through the window's own close handling. With no main window, a
            // hidden one or another shutdown mode, closing it would not end the application, so
            // Shutdown is called directly.
            if (forceClosing)
            {
                System.Windows.Application.Current.Shutdown();
            }
            else
            {
                var mainWindow = System.Windows.Application.Current.MainWindow;

                if (mainWindow != null && mainWindow.IsVisible && (System.Windows.Application.Current.ShutdownMode == ShutdownMode.OnMainWindowClose))
                {
                    mainWindow.Close(); // triggers Application.Current.Shutdown() in MainWindow
                }
                else
                {
                    System.Windows.Application.Current.Shutdown();
                }
            }
        }

        #endregion
    }
}
