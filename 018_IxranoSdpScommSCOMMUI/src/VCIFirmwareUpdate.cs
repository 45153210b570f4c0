/*
 * Drives the VCI firmware reinstall from the UI. UpdateVciFirmwareOnConnectionStatusChanged
 * records whether a VCI is connected. When the status asks for a firmware update, it lets the user
 * choose between reinstalling and ending the application. UpdateVCIFirmware queues the
 * asynchronous reinstall on the dispatcher and then blocks in a modal progress dialog, which the
 * completion callback closes before showing the outcome. All state is static and shared by these
 * calls.
 */
using Ixrano.Sdp.EventBroker;
using System;
using System.Windows;

namespace Ixrano.Sdp.Scomm.SCOMMUI
{
    class VCIFirmwareUpdate
    {
        /// <summary>
        /// Held for the whole of UpdateVCIFirmware, including the modal progress dialog, so a
        /// second caller on another thread waits until that reinstall finishes.
        /// </summary>
        private static readonly object UpdateActiveLock = new object();

        private static Ixrano.Sdp.UserFramework.UI.NightRiderDialog _progressDialog;
        /// <summary>
        /// Guards CloseVCIUpdateProgressDialog so the dialog is closed at most once and is not
        /// touched before one was created.
        /// </summary>
        private static bool _updateVCIprogressDialogIsOpen = false;
        /// <summary>
        /// Last connection state reported by a status change; it is false until the first one, and
        /// while false UpdateVCIFirmware only shows the no-VCI notice.
        /// </summary>
        private static bool _vciConnected = false;


        public static void UpdateVCIFirmware()
        {
            lock (UpdateActiveLock)
            {
                if (_vciConnected)
                {
                    var installer = Scomm.Hardware.Enterprise.HwManager.Instance.GetVCIFirmwareInstaller();
                    Application.Current.Dispatcher.BeginInvoke(new Action(delegate
                        {
                            installer.ReinstallVCIFirmwareAsync(VciFirmwareUpdateFinished);
                        }));
                    // The async reinstall is queued to start once the modal dialog is open, because
                    // ShowDialog blocks this thread until the completion callback closes it.
                    ShowVCIUpdateProgressDialog();
                }
                else
                {
                    MessageBoxes.ShowInformationDialog(Utils.GetTextAuthorizer("NoVCIHdr"),
                                                    Utils.GetTextAuthorizer("NoVCI"));
                }
            }
        }


        private static void ShowVCIUpdateProgressDialog()
        {
            CloseVCIUpdateProgressDialog();
            // IsCloseable is false so the user cannot dismiss the dialog;
            // CloseVCIUpdateProgressDialog turns it back on before closing.
            _progressDialog = new Ixrano.Sdp.UserFramework.UI.NightRiderDialog()
                              {
                                  Title = Utils.GetTextAuthorizer("UpdateVCIDialogTitle"),
                                  IsCloseable = false
                              };


            _updateVCIprogressDialogIsOpen = true;
            _progressDialog.ShowDialog();
        }

        private static void VciFirmwareUpdateFinished(object result)
        {
            // The callback may run off the UI thread, so both the dialog close and the result box
            // go through Dispatcher.Invoke; the result object is cast straight to bool.
            Application.Current.Dispatcher.Invoke(new Action(CloseVCIUpdateProgressDialog));

            var success = (bool)result;
            var title = Utils.GetTextAuthorizer("UpdateVCIDialogTitle");
            var msg = "";
            if (success)
            {
                msg = Utils.GetTextAuthorizer("UpdateVCISuccessMessage");
                Ixrano.Sdp.LogHandler.Log.WriteInfoLogEvent("Reinstall VCI firmware Ok");
            }
            else
            {
                msg = Utils.GetTextAuthorizer("UpdateVCIFailedMessage");
                Ixrano.Sdp.LogHandler.Log.WriteErrorLogEvent("Failed to reinstall VCI firmware");
            }

            Application.Current.Dispatcher.Invoke(new Action(delegate 
               {
                   MessageBoxes.ShowInformationDialog(title, msg);    
               })
               );
        }

        private static void CloseVCIUpdateProgressDialog()
        {
            if (_updateVCIprogressDialogIsOpen)
            {
                _progressDialog.IsCloseable = true;
                _progressDialog.Close();
                _updateVCIprogressDialogIsOpen = false;
            }
        }


        internal static void UpdateVciFirmwareOnConnectionStatusChanged(VCIConnectionStatus connStatus)
        {
            // Any type other than NotConnected counts as connected. Nothing is shown unless the
            // VCI is connected and flagged as needing a firmware update.
            _vciConnected = !(connStatus.ConnectionType == VCIConnectionType.NotConnected);

            if (!_vciConnected || !connStatus.NeedFirmwareUpdate)
                return;

            string msg;
            // Wireless connections get their own message text; the header is shared.
            if (connStatus.ConnectionType == VCIConnectionType.Wireless)
            {
                Ixrano.Sdp.LogHandler.Log.WriteInfoLogEvent("VCI has old/unsupported firmware, and VCI is connected through wireless connection. Showing 'update firmware'-dialog to user.");
                msg = Utils.GetTextAuthorizer("InvalidVCIWireless");
            }
            else
            {
                Ixrano.Sdp.LogHandler.Log.WriteInfoLogEvent("VCI has old/unsupported firmware. Showing 'update firmware'-dialog to user.");
                msg = Utils.GetTextAuthorizer("InvalidVCI");
            }

            var header = Utils.GetTextAuthorizer("InvalidVCIHdr");

            var result = MessageBoxes.ShowWarningDialogOkCancel(header, msg);
            // Only OK starts the reinstall; Cancel or any other result shows the exit notice and
            // raises the Authorizer.EndSDP3Application broker event.
            if (result == UserFramework.UI.ExtendedMessageBoxResult.OK)
            {
                Ixrano.Sdp.LogHandler.Log.WriteInfoLogEvent("Initializing VCI firmware update");
                UpdateVCIFirmware();
            }
            else
            {
                Ixrano.Sdp.LogHandler.Log.WriteInfoLogEvent("User chosed to not update the VCI firmware. Application will exit!");
                MessageBoxes.ShowInformationDialog(Utils.GetTextAuthorizer("ApplicationExitHdr"), Utils.GetTextAuthorizer("ApplicationExit"));
                Ixrano.Sdp.EventBroker.EventManager.Invoke("Authorizer.EndSDP3Application", null, new GenericEventArgs<bool>(false));
            }
        }
    }
}
