/*
 * Runs the pending specific-function task stored on a SpecificFunctionInfo. Only ReadMode does
 * real work: it calls the ECU and stores the result, while every other known task type is just
 * cleared. After either path the task is set to null and the server's SpecificFunctionHandling
 * callback is invoked, which releases a waiting caller. An unknown task type throws instead.
 */
using System;


namespace Ixrano.Sdp.Ecu.Enterprise
{
    /// <summary>
    /// Performs the work on specific function data
    /// </summary>
    internal class SpecificFunctionWorker
    {
        public void DoTask(SpecificFunctionInfo info)
        {
            // When no task is pending, it returns without clearing anything or invoking the
            // callback.
            if (info.SpecificFunctionsTask == null) return;
            switch (info.SpecificFunctionsTask.Task)
            {
                case SpecificFunctionsTask.TaskType.ReadMode:
                    ReadMode(info);
                    DoneWithTask(info);
                    break;
                case SpecificFunctionsTask.TaskType.Abort:
                case SpecificFunctionsTask.TaskType.Calibrate:
                case SpecificFunctionsTask.TaskType.Clear:
                case SpecificFunctionsTask.TaskType.ReadProgress:
                case SpecificFunctionsTask.TaskType.ReadResult:
                case SpecificFunctionsTask.TaskType.Test:
                case SpecificFunctionsTask.TaskType.WriteMode:
                    DoneWithTask(info);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static void ReadMode(SpecificFunctionInfo info)
        {
            string result;
            int ret = info.IcsCommonEcu.ReadMode(info.ReadModeInfo.FunctionName, info.ReadModeInfo.Parameters, out result); 
            // The status code from ReadMode goes to the server error handling, together with the
            // info object, before the out result is stored on ReadModeInfo.
            info.ServerErrorHandling.CheckError(info, ret);
            info.ReadModeInfo.Result = result;
        }

        private static void DoneWithTask(SpecificFunctionInfo info)
        {
            info.SpecificFunctionsTask = null;
            info.SdpServer.SpecificFunctionHandling.Callback();
        }
    }
}
