/*
 * Runs one hardware task taken from an HwInfo and reports its outcome to the client. DoTask reads
 * the task from GetTask, picks the wireless or VCI handler from the hardware manager and
 * dispatches on the task name. The result, or a caught HwException, is passed to InvokeCallBack,
 * and only then is the task removed from the HwInfo. An empty HwInfo or a terminating task returns
 * early, with no callback and no removal.
 */
using System.Linq;
using Ixrano.Sdp.Scomm.Hardware.Facade;
using Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils;
using Ixrano.Sdp.LogHandler;

namespace Ixrano.Sdp.Scomm.Hardware.Enterprise.VCISupervision
{
    /// <summary>
    /// Handles communication with the VCI system.
    /// </summary>
    internal sealed class HwWorker
    {
        private const string FILENAME = "HwWorker";

        /// <summary>
        /// Performs a task.
        /// </summary>
        /// <param name="hwInfo">The <see cref="HwInfo"/> holding the task to perform.</param>
        internal void DoTask(HwInfo hwInfo)
        {
            // Nothing to perform, so no callback is made.
            if (hwInfo.IsEmpty())
            {
                return;
            }
            HardwareTask task = hwInfo.GetTask();
            // Returning here skips both InvokeCallBack and RemoveTask, so a terminating task is
            // left in hwInfo.
            if (task.Terminate)
            {
                return;
            }

            IVCIConnectWirelessHandler wirelessHandler = Factory.GetHardwareManager().GetVCIConnectWirelessHandler();
            IVCIHandler vciHandler = Factory.GetHardwareManager().GetVCIHandler();
            // Stays null for LocateVCIHardware, for task names not handled by the switch, and for
            // a connect task without a usable parameter; in those cases the callback receives
            // null.
            object returnValueToClient = null;
            switch (task.TaskToPeform)
            {
                case TaskName.DiscoverNetworkVcisPlusFavorites:
                    try 
                    {
                        Log.WriteDeveloperLogEvent("Performing async task DiscoverNetworkVcisPlusFavorite.", FILENAME);
                        System.Collections.Generic.List<INetworkVci> networkVcis;
                        wirelessHandler.DiscoverNetworkVcisPlusFavorites(out networkVcis);
                        returnValueToClient = networkVcis;
                    }
                    catch (HwException exception)
                    {
                        // The exception object itself becomes the result, so the callback must
                        // check whether it got an HwException or a list of network VCIs.
                        returnValueToClient = exception;
                    }
                    break;

                case TaskName.TryToConnectToNetworkVci:
                    // Only the first in-parameter is used; if it is missing or not an INetworkVci,
                    // no connection is attempted.
                    if (task.InParameters.Count != 0)
                    {
                        INetworkVci networkVci = task.InParameters.First() as INetworkVci;
                        if (networkVci != null)
                        {
                            try
                            {
                                Log.WriteDeveloperLogEvent("Performing async task TryConnectToNetworkVci.", FILENAME);

                                wirelessHandler.SetConnectToNetworkVci(networkVci);
                                // The connect and poll times come from the fields of hwInfo, not
                                // from the task.
                                returnValueToClient = wirelessHandler.TryConnectToNetworkVci(networkVci, hwInfo._connectTime, hwInfo._pollTime);
                            }
                            catch (HwException exception)
                            {
                                Log.WriteWarningLogEvent("Error while connecting to wireless VCI.");
                                // Write error code in the log to make it easier to see from the log files.
                                Log.WriteDeveloperLogEvent("Error code: " + exception.ReturnCode + ". Error Message: " + exception.Message);
                                
                                // Tries to undo a partial connection; any failure here is only
                                // logged, so the original HwException still reaches the client.
                                try
                                {
                                    wirelessHandler.DisconnectFromNetworkVci(networkVci);
                                }
                                catch
                                {
                                    Log.WriteWarningLogEvent("Error trying to disconnect from wireless VCI.");
                                }
                                returnValueToClient = exception;
                            }
                        }
                    }
                    break;

                case TaskName.ReinstallVCIFirmware:
                    // Background task needed here since we don't know how long the
                    // reinstallation will take.
                    returnValueToClient = VCIFirmwareInstaller.ReinstallVCIFirmware();
                    break;

                case TaskName.LocateVCIHardware:
                    try
                    {
                        Log.WriteDeveloperLogEvent("Performing async task LocateVCIHardware.", FILENAME);
                        Log.WriteInfoLogEvent("Trying to locate VCI ...", FILENAME);
                        // A failure is only logged, and the client gets null whether the locate
                        // succeeded or not.
                        vciHandler.LocateVCIHardware();
                    }
                    catch (HwException hwException)
                    {
                        Log.WriteDeveloperLogEvent("Failed to locate VCI. " + hwException.Message, FILENAME);
                        Log.WriteInfoLogEvent("Failed to locate VCI.", FILENAME);
                    }
                    break;
            }
            // The callback runs before RemoveTask, so the task is still held in hwInfo while the
            // callback executes.
            hwInfo.InvokeCallBack(returnValueToClient, task);
            hwInfo.RemoveTask(task);
        }
    }
}
