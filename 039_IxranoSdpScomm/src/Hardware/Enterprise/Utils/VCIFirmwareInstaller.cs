/*
 * Reinstalls VCI firmware and drivers by pausing communication, running an external update script
 * named in the application config, and then restarting communication. The async entry point only
 * queues this work as a hardware task with a completion callback.
 */
using System;
using System.Diagnostics;
using Ixrano.Sdp.Scomm.Hardware.Facade;
using Ixrano.Sdp.CommunicationHandlerWrapper;
using Ixrano.Sdp.Scomm.Hardware.Facade.Resource;
using Ixrano.Sdp.Scomm.Hardware.Enterprise.VCISupervision;
using Ixrano.Sdp.ApplicationFramework;
using Ixrano.Sdp.LogHandler;

namespace Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils
{
	internal class VCIFirmwareInstaller : IVCIFirmwareInstaller
	{
		/// <summary>
		/// Key for the script path in the application config; the config file name is used only in
		/// the log message.
		/// </summary>
		static string _updateVCIScriptPath = "UpdateVCIScriptPath";
		static string _applicationConfigPath = "SDP3Application.config";

		internal static bool ReinstallVCIFirmware()
		{
			HwHandler.LockHw();
			
			ICommunication communicationManager = HwManager.InternalInstance.OldCommunicationManager;

			bool success = false;
			try
			{
				communicationManager.StopCommunication(true);
			}
			catch (Exception e)
			{
				Log.WriteErrorLogEvent("Error updating VCI firmware/drivers. Could not pause communication manager. " + e.StackTrace);
				// This return comes before the try/finally below, so only the hardware lock is
				// released here.
				HwHandler.UnlockHw();
				return false;
			}

			try
			{
				string path = PropertiesHandler.CurrentSdp3ApplicationConfig.Setting(_updateVCIScriptPath);

				if (string.IsNullOrEmpty(path))
				{
					Log.WriteErrorLogEvent("Property '" + _updateVCIScriptPath + "' is missing in " + _applicationConfigPath);
					return false;
				}

				Process p = new Process();
				p.StartInfo.FileName = path;
				p.StartInfo.CreateNoWindow = true;
				p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
				p.Start();
				p.WaitForExit();

				// Only exit code 0 counts as success; the script runs hidden and this call blocks
				// until it ends.
				success = p.ExitCode == 0;
			}
			catch (Exception e)
			{
				Log.WriteErrorLogEvent("Error updating VCI firmware/drivers. " + e.StackTrace);
				return false;
			}
			finally
			{
				// Runs on every exit after communication was stopped, including the missing-path
				// and exception returns, so communication restarts and the hardware lock is
				// released before VCI recovery.
				communicationManager.RestartCommunication();
				HwHandler.UnlockHw();
				HwManager.InternalInstance.GetVCISupervisor().RecoverVCIError(100);
			}

			return success;
		}

		/// <summary>
		/// Reinstalls all VCI firmwares/drivers, asynchronuously.
		/// </summary>
		public void ReinstallVCIFirmwareAsync(TaskCompletedDelegate t)
		{
			HardwareTask task = new HardwareTask() { TaskToPeform = TaskName.ReinstallVCIFirmware, TaskCompleted = t };
			HwManager.HwInfo.AddTask(task);
		}
	}
}
