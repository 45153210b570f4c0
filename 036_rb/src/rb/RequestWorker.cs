using System;
using System.Collections.Generic;
using System.Windows;
using System.Threading;
namespace rb
{
	public partial class RequestWorker : IDisposable
	{
		//private
		private AutoResetEvent _progressChangedEvent;
		private Thread _worker;
		private RequestWorkerData _workerData;
		private string _name;
		private List<RequestWrapper> _requestWrapperList;
		private RequestConfiguration _configuration;
		private Exception _exception;

		//public
		public RequestWorker(RequestConfiguration configuration, IRequest request)
		{
			this._worker = null;
			this._exception = null;
			this._configuration = configuration;
			this.Initialize(request);
		}

		public RequestWorker(RequestConfiguration configuration)
		{
			this._worker = null;
			this._exception = null;
			this._configuration = configuration;
			this.Initialize(null);
		}

		public string Name
		{
			set { this._name = value; }
			get { return this._name; }
		}

		public void Execute()
		{
			RequestWorkerData workerData = new RequestWorkerData(this._requestWrapperList);
			this._workerData = workerData;

			// A Thread can be started only once, so calling Execute a second time throws
			// ThreadStateException.
			this._worker.Start(workerData);
		}

		public bool IsFinnished()
		{
			// Unstarted also counts as finished, so a worker whose Execute was never called
			// reports true.
			if(this._worker.ThreadState == ThreadState.Stopped 
				|| this._worker.ThreadState == ThreadState.Unstarted)
			{
				return true;
			}

			return false;
		}

		private void ExceptionPerform(object state)
		{
			// A null state does nothing. Otherwise the exception is rethrown on whichever thread
			// runs this callback.
			Exception exception = (Exception)state;
			if(exception != null)
			{
				throw exception;
			}
		}

		// Protected implementation of Dispose pattern. 
		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				this.ReleaseManagedResources();
			}
		}
		
		public void Dispose()
		{
			Dispose(true);
			// This object will be cleaned up by the Dispose method.
			// Therefore, you should call GC.SupressFinalize to
			// take this object off the finalization queue
			// and prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize(this);
		}
	}
}
