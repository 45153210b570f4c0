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
		public unsafe RequestWorker(RequestConfiguration configuration, IRequest* request)
		{
			this._worker = null;
			this._exception = null;
			this._configuration = configuration;
			this.Initialize(request);
		}

		public unsafe RequestWorker(RequestConfiguration configuration)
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

		private unsafe void Initialize(IRequest* request)
		{
			this._progressChangedEvent = new AutoResetEvent(false);
			this._requestWrapperList = new List<RequestWrapper>();
			if(request != null)
			{
				this._requestWrapperList.Add(new RequestWrapper(request));
			}
			this._worker = new Thread(new ParameterizedThreadStart(this.DoWork));
		}

		/// <summary>
		/// Runs the requests in order; a cancelled request, or every request after Abort, is
		/// aborted instead. An exception ends the run and is rethrown on the UI thread.
		/// </summary>
		private unsafe void DoWork(object state)
		{
			RequestWorkerData workerData = (RequestWorkerData)state;
			workerData.Name = this._name;
			try
			{
				foreach(RequestWrapper wrapper in workerData.RequestWrapperList)
				{
					if(workerData.Abort || wrapper.IsCancelled())
					{
						IRequest.Abort(wrapper.GetRequest());
						continue;
					}
					fixed(RequestConfiguration* configuration = &this._configuration)
					{
						IRequest.Execute(wrapper.GetRequest(), configuration);
					}
				}
			}
			catch(Exception e)
			{
				this._exception = e;
				Application.Current.Dispatcher.BeginInvoke(new Perform(this.ExceptionPerform), e);
			}
		}

		private void ReleaseManagedResources()
		{
			if(this._workerData != null)
			{
				this._workerData.Cancel();
			}
			if(this._worker.IsAlive)
			{
				this._worker.Join();
			}
			this._progressChangedEvent.Close();
			this._requestWrapperList.Clear();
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
