/*
 * Runs two long operations on an AdjustablePropertiesModelWrapper, spare part adaptation and
 * product adjustment, when the event broker raises "ECU.StartSPA" or "ECU.AdjustServer", and
 * answers the confirmation event "ECU.AdjustServerDialog". Initialize stores the wrapper,
 * subscribes to the broker and to the wrapper's finished events; ViewClosing removes only the
 * broker subscriptions. Each operation is started on the wrapper, then a modal progress dialog
 * bound to the wrapper's ProgressStatus and Progress blocks the handler. The wrapper's finished
 * event, handled through the shared _progressDialog field, closes the dialog so the handler can
 * resume and read the result.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFramework.UI;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// Interaction logic for AdjustableProperties.xaml
    /// </summary>
    public partial class AdjustableProperties : UserControl, IView
    {
        /// <summary>
        /// Set only in Initialize with an `as` cast, so it holds null if the wrapper passed in is
        /// of any other type.
        /// </summary>
        AdjustablePropertiesModelWrapper _wrapper = null;

        /// <summary>
        /// Progress dialog of the operation most recently started, shared with the finished
        /// handlers that close it; it is replaced on each run and never reset to null.
        /// </summary>
        private NightRiderDialog _progressDialog;

        public AdjustableProperties()
        {
            this.InitializeComponent();
        }

        #region SDA IView interface
        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as AdjustablePropertiesModelWrapper;
            SubscribeForExternalEvents();
            // These finished events are what end the modal progress dialogs shown by the handlers
            // below.
            _wrapper.OnSPAFinished += new EventHandler<EventArgs>(OnSPAFinished);
            _wrapper.OnAdjustEcuFinished += new EventHandler<EventArgs>(OnAdjustECUFinished);

        }

        public void ModelLoaded()
        {            
        }

        public void ViewClosing()
        {
            // Removes the three broker handlers so the broker stops calling into this view once it
            // closes.
            UnsubscribeForExternalEvents();
        }
        #endregion

        #region External event subscription       
        /// <summary>
        /// Handles "ECU.StartSPA": on Yes it starts the adaptation, waits in the progress dialog,
        /// then shows the completion message only when SpaSuccessful is true; on No nothing
        /// happens.
        /// </summary>
        private void PerformSPA_Activated(object sender, EventArgs e)
        {
            ExtendedMessageBox adaptationDialog = new ExtendedMessageBox();
            adaptationDialog.Owner = System.Windows.Application.Current.MainWindow;

            if (ExtendedMessageBoxResult.Yes == adaptationDialog.Show(
                        this.Resources["SparePartAdaptPreMsg"] as string,
                        this.Resources["SparePartAdaptHdr"] as string,
                        ExtendedMessageBoxButton.YesNo,
                        ExtendedMessageBoxImage.Warning)
                )
            {
                // Started before the dialog is shown; because ShowDialog blocks, the code after it
                // runs only once OnSPAFinished has closed the dialog.
                _wrapper.SparepartAdapt();

                _progressDialog = new NightRiderDialog();
                _progressDialog.Owner = System.Windows.Application.Current.MainWindow;
                
                _progressDialog.Title = this.Resources["SparePartAdaptHdr"] as string;

                Binding statusBinding = new Binding("ProgressStatus");
                statusBinding.Source = _wrapper;
                statusBinding.Converter = new StatusToTextConverter();
                statusBinding.ConverterParameter = this;
                _progressDialog.SetBinding(NightRiderDialog.StatusTextProperty, statusBinding);

                Binding progressBinding = new Binding("Progress");
                progressBinding.Source = _wrapper;
                _progressDialog.SetBinding(NightRiderDialog.ProgressProperty, progressBinding);

                // Cancelling every close request keeps the user from dismissing the dialog while
                // the operation runs.
                _progressDialog.Closing += new CancelEventHandler(OnUserCancelProgress);
                                
                _progressDialog.ShowDialog();
                
                // Read only after the dialog has been closed by OnSPAFinished.
                if ((true == _wrapper.SpaSuccessful))
                {
                    ExtendedMessageBox completedMessageBox = new ExtendedMessageBox();
                    completedMessageBox.Owner = System.Windows.Application.Current.MainWindow;
                    string postMsgTitle = this.Resources["SparePartAdaptHdr"] as string;
                    string postMsgText = this.Resources["SparePartAdaptPostMsg"] as string;
                    completedMessageBox.Show(postMsgText, postMsgTitle, ExtendedMessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// Handles "ECU.AdjustServerDialog" by returning the user's Yes/No answer to the raising
        /// code through e.Value; the message box is owned by the sender when it is a Window, and by
        /// no window otherwise.
        /// </summary>
        private void AdjustServer_Dialog(object sender, GenericEventArgs<bool> e)
        {
            ExtendedMessageBox adaptationDialog = new ExtendedMessageBox()
            {
                Owner = sender as Window
            };

            if (ExtendedMessageBoxResult.Yes == adaptationDialog.Show(
                        this.Resources["AdjustProductConfirmMsg"] as string,
                        this.Resources["AdjustProductHdr"] as string,
                        ExtendedMessageBoxButton.YesNo,
                        ExtendedMessageBoxImage.Warning)
                )
            {
                e.Value = true;
            }
            else
            {
                e.Value = false;
            }
        }

        /// <summary>
        /// Handles "ECU.AdjustServer" without asking the user, runs the same progress-dialog
        /// sequence, and returns AdjustSuccessful through e.Value once OnAdjustECUFinished has
        /// closed the dialog.
        /// </summary>
        private void AdjustServer_Activated(object sender, GenericEventArgs<bool> e)
        {
            _wrapper.AdjustProduct();

            _progressDialog = new NightRiderDialog();
            _progressDialog.Owner = System.Windows.Application.Current.MainWindow;

            _progressDialog.Title = this.Resources["AdjustProductHdr"] as string;

            Binding statusBinding = new Binding("ProgressStatus");
            statusBinding.Source = _wrapper;
            statusBinding.Converter = new StatusToTextConverter();
            statusBinding.ConverterParameter = this;
            _progressDialog.SetBinding(NightRiderDialog.StatusTextProperty, statusBinding);

            Binding progressBinding = new Binding("Progress");
            progressBinding.Source = _wrapper;
            _progressDialog.SetBinding(NightRiderDialog.ProgressProperty, progressBinding);

            _progressDialog.Closing += new CancelEventHandler(OnUserCancelProgress);

            _progressDialog.ShowDialog();
            
            e.Value = _wrapper.AdjustSuccessful;
        }


        private void OnUserCancelProgress(object sender, CancelEventArgs args)
        {
            args.Cancel = true;
        }
        #endregion

        private void SubscribeForExternalEvents()
        {
            // The event names and argument types here must match those in
            // UnsubscribeForExternalEvents exactly for the removal to take effect.
            EventManager.Event<EventArgs>("ECU.StartSPA").Activated += new EventHandler<EventArgs>(this.PerformSPA_Activated);

            EventManager.Event<GenericEventArgs<bool>>("ECU.AdjustServerDialog").Activated += new EventHandler<GenericEventArgs<bool>>(this.AdjustServer_Dialog);
            EventManager.Event<GenericEventArgs<bool>>("ECU.AdjustServer").Activated += new EventHandler<GenericEventArgs<bool>>(this.AdjustServer_Activated);
        }

        private void UnsubscribeForExternalEvents()
        {
            // A new delegate over the same method and target compares equal to the one added, so
            // -= removes the earlier subscription.
            EventManager.Event<EventArgs>("ECU.StartSPA").Activated -= new EventHandler<EventArgs>(this.PerformSPA_Activated);

            EventManager.Event<GenericEventArgs<bool>>("ECU.AdjustServerDialog").Activated -= new EventHandler<GenericEventArgs<bool>>(this.AdjustServer_Dialog);
            EventManager.Event<GenericEventArgs<bool>>("ECU.AdjustServer").Activated -= new EventHandler<GenericEventArgs<bool>>(this.AdjustServer_Activated);
        }

        public void OnSPAFinished(object sender, EventArgs e)
        {
            // Null until one of the operations has shown a progress dialog.
            if (null != _progressDialog)
            {
                // The cancel handler must be detached first, otherwise OnUserCancelProgress would
                // cancel this Close and the dialog would stay open.
                _progressDialog.Closing -= new System.ComponentModel.CancelEventHandler(OnUserCancelProgress);
                _progressDialog.Close();
            }
        }

        public void OnAdjustECUFinished(object sender, EventArgs e)
        {
            // Same closing sequence as OnSPAFinished, for the product adjustment's dialog.
            if (null != _progressDialog)
            {
                _progressDialog.Closing -= new System.ComponentModel.CancelEventHandler(OnUserCancelProgress);
                _progressDialog.Close();
            }
        }
    }
}
