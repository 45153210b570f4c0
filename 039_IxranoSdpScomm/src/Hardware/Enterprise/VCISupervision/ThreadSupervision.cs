/*
 * Owns a second, background thread that polls the VCI supervisor thread's state every 20 ms and
 * logs when that thread has stopped or been aborted. StartVCISupervisorThread starts the
 * supervisor and then the watcher, and EndVCISupervisorThread waits for both to finish. The
 * supervisor thread is created elsewhere and handed in through the constructor; this class never
 * stops it itself.
 */
using Ixrano.Sdp.LogHandler;
using System;
using System.Threading;

namespace Ixrano.Sdp.Scomm.Hardware.Enterprise.VCISupervision
{
    internal class ThreadSupervision
    {
        private Thread _vciSupervisorThread;
        private Thread _threadSupervisionThread;

        private const string FILENAME = "ThreadSupervision";

        internal ThreadSupervision(Thread vciSupervisorThread)
        {
            _vciSupervisorThread = vciSupervisorThread;
            // The watcher runs as a background thread, so it cannot keep the process alive.
            _threadSupervisionThread = new Thread(DoThreadSupervision)
            {
                Priority = ThreadPriority.Normal,
                IsBackground = true,

                Name = string.Format("VCIThreadSupervision"),
                ApartmentState = ApartmentState.STA
            };
        }

        private void DoThreadSupervision()
        {
            Log.WriteDeveloperLogEvent("Starting VCIThreadSupervision thread.");
            bool endWhileLoop = false;

            while (!endWhileLoop)
            {
                // Only the exact states Stopped and Aborted end the loop; any other value keeps it
                // polling.
                ThreadState tState = _vciSupervisorThread.ThreadState;
                switch (tState)
                {
                    case ThreadState.Stopped:
                        endWhileLoop = true;
                        Log.WriteInfoLogEvent("VCIThreadSupervision detected that VCISupervisor thread was stopped.");
                        break;
                    case ThreadState.Aborted:
                        endWhileLoop = true;
                        Log.WriteErrorLogEvent("VCIThreadSupervision detected that VCISupervisor thread was aborted.");
                        break;
                }
                // The sleep also runs on the last pass, so the watcher exits up to 20 ms after it
                // sees the stop.
                Thread.Sleep(20);
            }
            Log.WriteDeveloperLogEvent("Stopped VCIThreadSupervision thread.");
        }

        internal void StartVCISupervisorThread()
        {
            try
            {
                _vciSupervisorThread.Start();
                // The watcher is started only when it is not already running. A repeated call
                // still throws when the supervisor is started again, and that exception is logged
                // and rethrown.
                if (_threadSupervisionThread.ThreadState != ThreadState.Running)
                    _threadSupervisionThread.Start();
                Log.WriteInfoLogEvent("VCISupervisor started.", FILENAME);
            }
            catch (Exception)
            {
                Log.WriteErrorLogEvent("Failed to start VCISupervisor.", FILENAME);
                throw;
            }
        }

        internal void EndVCISupervisorThread()
        {
            try
            {
                Log.WriteInfoLogEvent("VCISupervisor stopped.", FILENAME);
                // Blocks until the supervisor thread ends on its own. The watcher then finishes
                // within about one polling interval.
                _vciSupervisorThread.Join();
                _threadSupervisionThread.Join();
            }
            catch (Exception)
            {
                Log.WriteErrorLogEvent("Failed to stop VCISupervisor.", FILENAME);
                throw;
            }
        }
    }
}
