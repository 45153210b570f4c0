/*
 * Groups a caller-supplied list of request wrappers with a worker name, a message and an abort
 * flag, and lets Cancel mark every wrapper in that list as cancelled.
 */
using System.Collections.Generic;

namespace rb
{
    public class RequestWorkerData
    {
        private string rwd_workerName;
        private string rwd_message;
        private bool rwd_abort;
        /// <summary>
        /// Holds the same list object that was passed in, so other holders of that list see the
        /// same wrappers and flags.
        /// </summary>
        private List<RequestWrapper> _requestWrapperList;
        public RequestWorkerData(List<RequestWrapper> list)
        {
            this._requestWrapperList = list;
            this.rwd_abort = false;
        }

        /// <summary>
        /// Only sets each wrapper's cancelled flag and leaves Abort unchanged; a null list throws
        /// here.
        /// </summary>
        public void Cancel()
        {
            foreach (RequestWrapper r in _requestWrapperList)
            {
                r.SetCancelled();
            }
        }

        public List<RequestWrapper> RequestWrapperList
        {
            get => _requestWrapperList; set => _requestWrapperList = value;
        }

        public string Name
        {
            get => rwd_workerName; set => rwd_workerName = value;
        }

        public string Message
        {
            get => rwd_message; set => rwd_message = value;
        }
        public bool Abort
        {
            get => rwd_abort; set => rwd_abort = value;
        }
    }
}
