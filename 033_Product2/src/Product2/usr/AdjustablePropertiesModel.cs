using System;
using System.Threading;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework.UI;
using UserFramework2.PPI;
using UserFramework2.Presenter;

namespace Product2.usr
{
    partial class AdjustablePropertiesModel : ModelBase
    {
        public void InitializeAdjustableProperties(string serviceName, string uiName)
        {
             ((AdjustablePropertiesModelWrapper)modelWrapper).Initialized();
        }

        public void SetAdjustServer(Diagnostics2.IServer server)
        {
            this.server = server;
        }

        public void NoOpAdjustHook()
        {
        }

        /// <summary>
        /// Progress is set to 99 and then to 100 after a one second pause, so the view shows a
        /// nearly complete bar first.
        /// </summary>
        public void RunAdjustProductSequence()
        {
            ((AdjustablePropertiesModelWrapper)modelWrapper).Progress = 99;

            // This blocks the calling thread for the whole second.
            Thread.Sleep(1000);
            ((AdjustablePropertiesModelWrapper)modelWrapper).Progress = 100;

            // Signal that we are done
            ((AdjustablePropertiesModelWrapper)modelWrapper).AdjustFinished();
            ShowAdjustSuccessMessage();
        }

        private void ShowAdjustSuccessMessage()
        {
            // Header and success text are joined by a newline into one message body.
            string message = GetString("AdjustProductHdr");
            message += Environment.NewLine + GetString("SuccessfulAdjustmentMsg");

            new ExtendedMessageBox().Show(message, "MIROTO", ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Information);
        }

        public void HandleAdjustCommandError(Diagnostics2.Requests requests, Diagnostics2.IDiagnosticCommandException exception)
        {

        }
    }
}
