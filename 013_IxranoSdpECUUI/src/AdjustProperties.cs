/*
 * Runs a property adjustment on the current product and reports its progress in a modal dialog.
 * Perform creates the dialog first and passes ProgressCallback to the product's adjustment call.
 * It then blocks in ShowDialog while callbacks, possibly from other threads, are moved to the
 * dialog's thread. There UpdateProgress changes labels and buttons and records the latest result
 * in a shared field. Perform returns that field once the dialog closes, so the outcome is whatever
 * the last processed update reported. AskUser is a separate Yes/No confirmation a caller can show
 * before starting.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Ixrano.Sdp.Ecu.Enterprise;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.ECU.UI
{
    public class AdjustProperties
    {
        private ProgressDialog _progressDialog;
        private PropertyResult _propertyResult;

        /// <summary>
        /// Serializes ProgressCallback so the null check and the dispatch on _progressDialog are
        /// not interleaved when callbacks arrive on several threads.
        /// </summary>
        private readonly Object _lockObject = new Object();

        public PropertyResult Perform(ISdpServer sdpServer)
        {
            IProduct product = Product.Factory.GetIBSManager().GetProduct();
            // Without a product nothing is adjusted and no dialog is shown; the caller just gets
            // Failed.
            if (product == null)
            {
                return PropertyResult.Failed;
            }
            // The dialog must exist before the adjustment starts, because a callback that finds no
            // dialog returns without doing anything.
            CreateProgressDialog();
            product.PropertiesServices.AdjustProperties(sdpServer, ProgressCallback);
            // Blocks until the user closes the dialog; updates queued with BeginInvoke are
            // processed by the modal dialog's message loop in the meantime.
            ShowProgressDialog();
            // Holds the Result of the last UpdateProgress run, or the enum's default value if no
            // update reached the dialog.
            return _propertyResult;
        }

        public bool AskUser()
        {
            ExtendedMessageBox confirm = new ExtendedMessageBox
            {
                Owner = System.Windows.Application.Current.MainWindow
            };

            ExtendedMessageBoxResult result = confirm.Show(UIResources.Get<string>("Product", "AdjustProductConfirmMsg"), UIResources.Get<string>("Product", "AdjustProductHdr"), UIResources.Get<string>("Product", "Yes"), UIResources.Get<string>("Product", "No"), ExtendedMessageBoxImage.Question);
            
            // Only Yes returns true; every other result counts as a refusal.
            return result == ExtendedMessageBoxResult.Yes;
        }

        private void ProgressCallback(IProgress progress)
        {
            lock (_lockObject)
            {
                // Has been canceled
                if (_progressDialog == null)
                {
                    return;
                }

                // On the dialog's thread the update runs at once; from any other thread it is
                // queued asynchronously, so this callback returns before the UI changes.
                if (_progressDialog.CheckAccess())
                {
                    UpdateProgress(progress);
                }
                else
                {
                    _progressDialog.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action) (() => UpdateProgress(progress)));
                }
            }
        }

        private void UpdateProgress(IProgress progress)
        {
            switch (progress.ProgressStep)
            {
                case PropertyProgressSteps.AdjustProperty:
                    _progressDialog.SubLabel = UIResources.Get<string>("Product", "AdjustPropertiesMsg");
                    break;
                case PropertyProgressSteps.WriteProperty:
                    _progressDialog.SubLabel = UIResources.Get<string>("Product", "WritePropertiesMsg");
                    break;
                case PropertyProgressSteps.WriteSops:
                    // The server is compared with the COO, ICL and EMS holders in turn; if it
                    // matches none of them, the sub-label keeps its previous text.
                    if (progress.SdpServer == Manager.Instance.GetSopsHolder(SopsHolder.COO)) _progressDialog.SubLabel = UIResources.Get<string>("Product", "WriteProdSpecPrimMsg");
                    else if (progress.SdpServer == Manager.Instance.GetSopsHolder(SopsHolder.ICL)) _progressDialog.SubLabel = UIResources.Get<string>("Product", "WriteProdSpecSecMsg");
                    else if (progress.SdpServer == Manager.Instance.GetSopsHolder(SopsHolder.EMS)) _progressDialog.SubLabel = UIResources.Get<string>("Product", "IM_WriteProdSpecPrimMsg"); 
                    break;
                case PropertyProgressSteps.None:
                case PropertyProgressSteps.ReadProperty:
                case PropertyProgressSteps.ReadSops:
                    break;
                default:
                    // Any step not listed here throws, so a new progress step has to be added to
                    // this switch.
                    throw new ArgumentOutOfRangeException();
            }

            _progressDialog.Progress = progress.OverallProgress;
            if (progress.Result == PropertyResult.Succeded)
            {
                _progressDialog.Label = UIResources.Get<string>("Product", "SuccessfulAdjustmentMsg");
                _progressDialog.SubLabelVisibility = Visibility.Collapsed;
                _progressDialog.OkButtonVisibility = Visibility.Visible;
            }
            else if (progress.Result == PropertyResult.Failed)
            {
                // Without error information the label keeps its last text; with an error but no
                // description, a generic failure message is shown instead.
                if (progress.SdpErrorInformation != null && progress.SdpErrorInformation.HasError)
                {
                    if (progress.SdpErrorInformation.HasInformation)
                        _progressDialog.Label =  progress.SdpErrorInformation.Description;
                    else
                        _progressDialog.Label = UIResources.Get<string>("Product", "WritePropertiesFailedMsg");
                }

                _progressDialog.SubLabelVisibility = Visibility.Collapsed;
                _progressDialog.CancelButtonVisibility = Visibility.Visible;
            }
            // Set on every update, including intermediate ones, so Perform returns the most recent
            // result.
            _propertyResult = progress.Result;
        }

        private void CreateProgressDialog()
        {
            _progressDialog = new ProgressDialog {Owner = System.Windows.Application.Current.MainWindow, SubLabel = UIResources.Get<string>("Product", "AdjustPropertiesMsg"), Title = UIResources.Get<string>("Product", "AdjustProductHdr")};
        }

        private void ShowProgressDialog()
        {
            _progressDialog.ShowDialog();
        }
    }
}
