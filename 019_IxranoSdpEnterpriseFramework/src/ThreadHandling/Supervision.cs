/*
 * Watches registered threads from one background thread and asks each thread's owner to restart it
 * once the thread is unstarted or stopped. Each watched Thread is stored with its ISupervisable
 * owner in a shared list. LockObject guards registration and start/stop, while the list's SyncRoot
 * guards the copy the polling loop reads. StartSupervision must be called before any check runs.
 * Dispose ends the loop, waits for it, and then empties the list.
 */
namespace Ixrano.Sdp.EnterpriseFramework.ThreadHandling
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using Ixrano.Sdp.LogHandler;

    public class Supervision : IDisposable
    {
        /// <summary>
        /// Passed as the source name with every developer log event written here.
        /// </summary>
        private const string Filename = "EnterpriseFramework/Supervision.";

        /// <summary>
        /// Static, so every instance shares one lock.
        /// </summary>
        private static readonly object LockObject = new object();

        private readonly List<SupervisionInfo> _threadList;

        /// <summary>
        /// Loop condition of the polling thread; it is tested only after a full sleep and pass, so
        /// stopping can take about a second.
        /// </summary>
        private bool _threadflag = true;

        /// <summary>
        /// Null before StartSupervision and after EndSupervision; while it is set, StartSupervision
        /// starts no second thread.
        /// </summary>
        private Thread _supervisionThread;

        /// <summary>
        /// Lets only the first Dispose call end supervision; later calls return at once.
        /// </summary>
        private bool _disposed;

        public Supervision()
        {
            this._threadflag = true;
            this._threadList = new List<SupervisionInfo>();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (this._disposed) 
            {
                return;
            }

            this.EndSupervision();

            this._disposed = true;
            Log.WriteDeveloperLogEvent("Disposed called for Supervision", Filename);
        }

        /// <summary>
        /// Duplicates are detected by Thread reference, so a thread already listed is ignored even
        /// when a different owner is passed. A thread added after StartSupervision is checked on
        /// the next pass.
        /// </summary>
        public void AddThreadToSupervise(Thread thread, ISupervisable supervision)
        {
            lock (LockObject)
            {
                if (this._threadList.Any(si => si.Thread == thread))
                {
                    return;
                }

                // The polling loop does not hold LockObject, so the list is also changed under
                // SyncRoot, the lock that loop takes while copying it.
                lock (((ICollection)this._threadList).SyncRoot)
                {
                    this._threadList.Add(new SupervisionInfo(thread, supervision));
                }
                Log.WriteDeveloperLogEvent("Added thread: " + thread.Name + " to supervision.", Filename);
            }
        }

        public void RemoveThreadFromSupervision(ISupervisable supervisible)
        {
            lock (LockObject)
            {
                foreach (SupervisionInfo supervisionInfo in this._threadList)
                {
                    if (supervisionInfo.Supervision == supervisible)
                    {
                        lock (((ICollection)this._threadList).SyncRoot)
                        {
                            this._threadList.Remove(supervisionInfo);
                        }

                        // Leaving the foreach right after the removal matters: the next MoveNext
                        // on the changed List would throw InvalidOperationException. Only the
                        // first entry for this owner is removed.
                        break;
                    }
                }
            }
        }

        private void EndSupervision()
        {
            // The join runs outside LockObject: a restart on the loop thread removes its thread
            // from supervision under that lock before the loop can end.
            Thread supervisionThread;
            lock (LockObject)
            {
                this._threadflag = false;
                supervisionThread = this._supervisionThread;
            }

            if (supervisionThread != null)
            {
                supervisionThread.Join();
            }

            lock (LockObject)
            {
                // Runs after the join, so no restart from the loop can still be in progress when
                // the list is emptied.
                this._threadList.Clear();

                Log.WriteDeveloperLogEvent("EndSupervision() called", Filename);

                this._supervisionThread = null;
            }
        }

        public void StartSupervision()
        {
            lock (LockObject)
            {
                if (this._supervisionThread != null)
                {
                    return;
                }

                // Background thread, so it does not keep the process alive if Dispose is never
                // called.
                this._supervisionThread = new Thread(this.OnStartSupervision)
                {
                    Priority = ThreadPriority.Normal,
                    IsBackground = true,
                    Name = "Supervision"
                };

                this._supervisionThread.Start(null);
            }
        }

        private void OnStartSupervision(object stateObject)
        {
            Log.WriteDeveloperLogEvent("Supervision started", Filename);

            do
            {
                // Sleeps first, so the first check happens about one second after start.
                Thread.Sleep(1000);

                // Add and remove change the list under SyncRoot, so a copy taken under it is
                // enumerated here.
                List<SupervisionInfo> snapshot;
                lock (((ICollection)this._threadList).SyncRoot)
                {
                    snapshot = this._threadList.ToList();
                }

                foreach (var supervisionInfo in snapshot)
                {
                    // A thread needs restarting when either flag is set, for example Stopped after
                    // its method returned, or Unstarted if it was registered before being started.
                    if ((supervisionInfo.Thread.ThreadState & (ThreadState.Unstarted | ThreadState.Stopped)) != 0)
                    {
                        supervisionInfo.Supervision.RestartThread();
                        // Only the first such thread in a pass is restarted; any others wait for
                        // later passes, one per second.
                        break;
                    }
                }
            }
            while (this._threadflag);
        }

        /// <summary>
        /// Pairs a watched thread with the owner asked to restart it; both are set once in the
        /// constructor.
        /// </summary>
        private class SupervisionInfo
        {
            public SupervisionInfo(Thread thread, ISupervisable supervision)
            {
                this.Thread = thread;
                this.Supervision = supervision;
            }

            public Thread Thread { get; private set; }

            public ISupervisable Supervision { get; private set; }
        }
    }
}
