/*
 * Checks that disposing a Supervision returns while its owner is still inside RestartThread, and
 * that RestartThread runs on a background thread.
 */
using System.Threading;
using Ixrano.Sdp.EnterpriseFramework.ThreadHandling;
using Xunit;

namespace Base.Tests
{
    public class SupervisionTests
    {
        /// <summary>An owner that restarts as 011's ServerWorker does: it first leaves supervision.</summary>
        private class Owner : ISupervisable
        {
            public Supervision Supervision;
            public readonly ManualResetEvent Restarting = new ManualResetEvent(false);
            public bool OnBackgroundThread;

            public void RestartThread()
            {
                OnBackgroundThread = Thread.CurrentThread.IsBackground;
                Restarting.Set();
                // The sleep holds the restart open long enough for Dispose to be called during it,
                // and the owner leaves supervision only afterwards.
                Thread.Sleep(300);
                Supervision.RemoveThreadFromSupervision(this);
            }

            public void TerminateThread()
            {
            }
        }

        [Fact]
        public void DisposeWhileTheOwnerRestartsReturnsAndTheLoopThreadIsBackground()
        {
            var supervision = new Supervision();
            var owner = new Owner { Supervision = supervision };
            supervision.AddThreadToSupervise(new Thread(() => { }), owner);
            supervision.StartSupervision();
            Assert.True(owner.Restarting.WaitOne(5000));

            // Dispose runs on its own background thread, so a hang makes the Join below fail after
            // 5 seconds instead of stopping the run.
            var disposer = new Thread(supervision.Dispose) { IsBackground = true };
            disposer.Start();

            Assert.True(disposer.Join(5000));
            Assert.True(owner.OnBackgroundThread);
        }
    }
}
