/*
 * Runs product adjustment and spare-part adaptation, and reports progress and completion through
 * the AdjustablePropertiesModelWrapper held in modelWrapper. The success path and the error path
 * both end with AdjustFinished, but only success shows a message box. Adaptation writes properties
 * asynchronously and returns its result through the calling thread's dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Product.Facade;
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

        public void RunAdjustProductSequence()
        {
            ((AdjustablePropertiesModelWrapper)modelWrapper).Progress = 99;

            // Holds the calling thread for one second between the 99 and 100 progress values.
            Thread.Sleep(1000);
            ((AdjustablePropertiesModelWrapper)modelWrapper).Progress = 100;

            // Signal that we are done
            ((AdjustablePropertiesModelWrapper)modelWrapper).AdjustFinished();
            ShowAdjustSuccessMessage();
        }

        /// <summary>
        /// Writes the product's properties to the control units not adapted to it yet (spare
        /// parts); the progress shows in the wrapper, and the end is handed to the thread that
        /// asked for the adaptation, after its progress dialog has opened.
        /// </summary>
        public void RunSparePartAdaptSequence()
        {
            AdjustablePropertiesModelWrapper wrapper = (AdjustablePropertiesModelWrapper)modelWrapper;
            // Captured on the calling thread so that the progress callback can queue completion
            // back to it.
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
            Ixrano.Sdp.Product.Facade.IProduct product = Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct();
            if (product == null)
            {
                // A missing product counts as a failed adaptation and is still reported through
                // the dispatcher.
                dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => wrapper.SparepartAdaptFinished(false)));
                return;
            }
            // Only servers flagged NotSparePartAdapted are written.
            List<ISdpServer> spareParts = Ixrano.Sdp.Ecu.Enterprise.Manager.Instance.SdpServers.Where(s => s.NotSparePartAdapted).ToList();
            product.PropertiesServices.WriteProperties(spareParts, progress =>
            {
                wrapper.Progress = progress.OverallProgress;
                wrapper.ProgressStatus = progress.ProgressStep.ToString();
                // Any report that is no longer Pending queues the finish call. Only Succeded
                // passes true, so every other final result is a failure.
                if (progress.Result != PropertyResult.Pending)
                {
                    dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => wrapper.SparepartAdaptFinished(progress.Result == PropertyResult.Succeded)));
                }
            });
        }

        private void ShowAdjustSuccessMessage()
        {
            string message = GetString("AdjustProductHdr");
            message += Environment.NewLine + GetString("SuccessfulAdjustmentMsg");

            // The text is the AdjustProductHdr string, then a line break, then
            // SuccessfulAdjustmentMsg, shown under a fixed caption.
            new ExtendedMessageBox().Show(message, "MIROTO", ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Information);
        }

        /// <summary>
        /// Zeroes progress and ends the same way as the success path, but shows no message.
        /// </summary>
        public void HandleAdjustCommandError(Diagnostics2.Requests requests, Diagnostics2.IDiagnosticCommandException exception)
        {
            ((AdjustablePropertiesModelWrapper)modelWrapper).Progress = 0;
            ((AdjustablePropertiesModelWrapper)modelWrapper).AdjustFinished();
        }
    }
}
