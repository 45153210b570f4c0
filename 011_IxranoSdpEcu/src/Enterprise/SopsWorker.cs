/*
 * Runs one pending SOPS task for a server: it reads, writes or erases SOPS data through the ECU
 * connection, passes the returned code to the server's error handling, clears the task and signals
 * the SOPS handling's sync event.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.LogHandler;


namespace Ixrano.Sdp.Ecu.Enterprise
{
    internal class SopsWorker
    {
        public void DoTask(SopsInfo info)
        {
            Int64 result = 0;
            // With no task set, the method returns without clearing anything or calling
            // SetSyncEvent.
            if (info.SopsTask == null)
            {
                return;
            }

            switch (info.SopsTask.Task)
            {
                case SopsTask.TaskType.Read:
                    // Read and Write need a Sops object; without one the case does nothing, but
                    // the task is still cleared and the sync event still set below.
                    if (info.SopsTask.Sops != null)
                    {
                        var tmpSops = info.SopsTask.Sops;
                        Log.WriteInfoLogEvent("Read SOPS started on: " + info.SdpServer);
                        // The read fills the SOPS object the caller handed in.
                        result = info.IcsCommonEcu.ReadSOPSData(ref tmpSops);
                        info.ServerErrorHandling.CheckError(info, result);
                    }
                    break;
                case SopsTask.TaskType.Write:
                    if (info.SopsTask.Sops != null)
                    {
                        Log.WriteInfoLogEvent("Write SOPS started on: " + info.SdpServer);
                        result = info.IcsCommonEcu.WriteSOPSData(info.SopsTask.Sops);
                        info.ServerErrorHandling.CheckError(info, result);
                    }
                    break;
                case SopsTask.TaskType.Erase:
                    Log.WriteInfoLogEvent("Erase SOPS started on: " + info.SdpServer);
                    result = info.IcsCommonEcu.EraseSOPSData();
                    info.ServerErrorHandling.CheckError(info, result);
                    break;
                default:
                    throw new ArgumentNullException("No SopsTask found");
            }

            // The task is cleared before SetSyncEvent is called, and the logged error code is read
            // from SdpErrorInformation after CheckError has run.
            info.SopsTask = null;
            ((SopsHandling)info.SdpServer.SopsHandling).SetSyncEvent();
            Log.WriteInfoLogEvent("SOPS task done on: " + info.SdpServer + " with error code: " + info.SdpErrorInformation.ScommErrorInformation.ErrorCode);
        }

        private void CreateAllSopsProperties(ServerInfo serverInfo, Ixrano.Sdp.ScommWrapper.IcsSops icsSops)
        {
            Dictionary<byte, Ixrano.Sdp.ScommWrapper.IcsEcu> icsEcus = null;
            icsSops.GetEcus(ref icsEcus);

            foreach (var icsEcu in icsEcus)
            {
            }
        }
    }
}
