/*
 * Exposes a properties data set held in a shared PropertiesInfo and runs read, adjust, write and
 * remove requests against it synchronously. Each request stores a new task in the info object and
 * then blocks the calling thread until PropertiesCallback signals the per-instance event. Whatever
 * processes the task must therefore call PropertiesCallback once per task, or the caller waits
 * forever. A static lock serializes these requests across every instance in the process, so at
 * most one request is waiting on an event at a time.
 */
using System.Collections.Generic;
using System.Threading;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Scomm.Enterprise.Error;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    /// <summary>
    /// This class handles the communication between the client and the server for Properties
    /// The Worker class is performing the actual work on properties data
    /// </summary>
    internal class PropertiesHandling : IPropertiesHandling
    {
        private readonly PropertiesInfo _info;
        /// <summary>
        /// Starts unsignaled. An AutoResetEvent releases one WaitOne and then resets itself, so a
        /// Set that arrives before the wait is still consumed by the next wait.
        /// </summary>
        private readonly AutoResetEvent _propertiesSyncEvent = new AutoResetEvent(false);
        private static readonly object _staticLocker = new object();

        public event PropertiesRemovedHandler PropertiesRemovedEvent;

        public PropertiesHandling(PropertiesInfo info)
        {
            _info = info;
        }

        public Dictionary<string, IProperty> Properties
        {
            get { return _info.Properties; }
        }

        public Dictionary<string, IPropertyGroup> PropertyGroups
        {
            get { return _info.PropertyGroups; }
        }

        public bool HasProperties
        {
            get { return Properties.Count > 0; }
        }

        public SdpErrorInformation SdpErrorInformation
        {
            get { return _info.SdpErrorInformation; }
        }

        #region IPropertiesHandling

        public void ReadProperties()
        {
            lock (_staticLocker)
            {
                _info.PropertiesTask = new PropertiesTaskData(PropertiesTaskData.TaskType.Read);
                _propertiesSyncEvent.WaitOne();
            }
        }

        public void AdjustProperties()
        {
            lock (_staticLocker)
            {
                _info.PropertiesTask = new PropertiesTaskData(PropertiesTaskData.TaskType.Adjust);
                _propertiesSyncEvent.WaitOne();
            }
        }

        public void WriteProperties()
        {
            lock (_staticLocker)
            {
                _info.PropertiesTask = new PropertiesTaskData(PropertiesTaskData.TaskType.Write, PropertiesTaskData.WritePropertiesMode.SparePart);
                _propertiesSyncEvent.WaitOne();
            }
        }
        #endregion

        internal void RemoveProperties()
        {
            lock (_staticLocker)
            {
                // The removed event is raised only after the remove task has been signaled
                // complete. It is raised while the static lock is still held, so other requests
                // queue behind the handlers.
                _info.PropertiesTask = new PropertiesTaskData(PropertiesTaskData.TaskType.Remove);
                _propertiesSyncEvent.WaitOne();

                var handler = PropertiesRemovedEvent;
                if (handler != null)
                {
                    handler(this, new PropertiesRemovedHandlerArgs(_info.SdpServer));
                }
            }

        }

        public void PropertiesCallback()
        {
            _propertiesSyncEvent.Set();
        }

    }
}
