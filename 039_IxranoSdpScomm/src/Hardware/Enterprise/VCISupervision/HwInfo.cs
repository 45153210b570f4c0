/*
 * A thread-safe queue of HardwareTask items, kept in the order they were added. GetTask peeks at
 * the oldest task without removing it, and RemoveTask takes a task out once it has been handled.
 * TerminateTask removes every task whose callback matches and sets their Terminate flag. All list
 * access goes through one static lock, so every HwInfo instance shares it.
 */
using System.Collections.Generic;
using System.Linq;
using Ixrano.Sdp.Scomm.Hardware.Facade;

namespace Ixrano.Sdp.Scomm.Hardware.Enterprise.VCISupervision
{
    internal sealed class HwInfo
    {
        private readonly List<HardwareTask> _taskList = new List<HardwareTask>();
        public readonly uint _connectTime = 10000;
        public readonly uint _pollTime = 1000;

        public HardwareTask GetTask()
        {
            HardwareTask ht;

            lock (LockObject)
            {
                // First throws InvalidOperationException when the list is empty, so check IsEmpty
                // before calling this.
                ht = _taskList.First();
            }

            return ht;
        }

        public bool IsEmpty()
        {
            bool isEmpty;

            lock (LockObject)
            {
                isEmpty = _taskList.Count == 0;
            }

            return isEmpty;
        }

        public void AddTask(HardwareTask t)
        {
            lock (LockObject)
            {
                _taskList.Add(t);
            }
        }

        public void RemoveTask(HardwareTask t)
        {
            lock (LockObject)
            {
                try
                {
                    _taskList.Remove(t);
                }
                catch
                {
                }
            }
        }

        public void TerminateTask(TaskCompletedDelegate callBack)
        {
            lock (LockObject)
            {
                var l = _taskList.FindAll(t => (t.TaskCompleted == callBack));

                if (l != null)
                {
                    foreach (var t in l)
                    {
                        _taskList.Remove(t);
                        // The flag is set as the task is removed, so code that still holds the
                        // task can see that it should stop.
                        t.Terminate = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs outside the lock. It does nothing when either the task or its callback is null.
        /// </summary>
        public void InvokeCallBack(object result, HardwareTask t)
        {
            if ((t != null) && (t.TaskCompleted != null))
            {
                t.TaskCompleted(result);
            }
        }

        private static readonly object LockObject = new object();
    }
}
