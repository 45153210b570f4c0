/*
 * Pairs a raw pointer to a native request with a cancelled flag that starts false and, once set
 * through SetCancelled, stays set.
 */
using System.Runtime.CompilerServices;

namespace rb
{
    public unsafe class RequestWrapper
    {
        /// <summary>
        /// Stored as given; this class neither checks nor frees the pointer.
        /// </summary>
        private IRequest* _request;
        private bool _isCancelled;

        public RequestWrapper(IRequest* request)
        {
            this._request = request;
            this._isCancelled = false;
        }
        public IRequest* GetRequest()
        {
            return _request;
        }

        public bool IsCancelled()
        {
            return _isCancelled;
        }
        public void SetCancelled()
        {
            _isCancelled = true;
        }
    }
}
