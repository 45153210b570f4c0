/*
 * Lets a caller load all local rebuild properties of the current SOPS, or apply one
 * reconfiguration, on background workers and be told when it is done. Each start takes a shared
 * lock, refuses to run while the same kind of worker is busy, and captures the SOPS in use. On
 * completion that SOPS is refreshed and the caller's handler is called. Replacing EvaluatedSops
 * cancels running workers and clears LocalRebuildProperties, and a read started on an earlier SOPS
 * does not publish its results.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using Ixrano.Sdp.MVVMFramework;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Product.Enterprise
{
    // This class is the internal implementation of IReconfigSevices
    internal class ReconfigServices : NotifyPropertyChangedImplementation, IReconfigServices, IDisposable
    {
        /// <summary>
        /// Static, so starts are serialised across all instances, not just within one.
        /// </summary>
        private static readonly object LockObject = new object();

        private PerformReconfigurationWorker _performReconfigurationWorker;
        private ReadAllLocalRebuildPropertiesWorker _readAllLocalRebuildPropertiesWorker;
        private IcsSops _evaluatedSops;
        private ObservableCollection<ILocalRebuildProperty> _localRebuildProperties;

        /// <summary>
        /// Reached only through an IDisposable reference. Running workers are only asked to cancel.
        /// Clearing the collection before dropping it lets bound views see it emptied.
        /// </summary>
        void IDisposable.Dispose()
        {
            StopWorkers();
            _performReconfigurationWorker = null;
            _readAllLocalRebuildPropertiesWorker = null;
            if (_localRebuildProperties != null)
            {
                _localRebuildProperties.Clear();
            }
            _localRebuildProperties = null;
        }

        /// <summary>
        /// Retrieves all local rebuild properties and presents them in <see cref="LocalRebuildProperties"/>. Execution is async and progress is reported to the <paramref name="progressHandler"/>. 
        /// If execution is completed when retrieval has finished <see cref="LocalRebuildProperties"/> holds the retrieved property objects.
        /// </summary>
        public bool ReadAllLocalRebuildProperties(RunWorkerCompletedEventHandler completedHandler, ProgressChangedEventHandler progressHandler)
        {
            if (EvaluatedSops == null)
            {
                throw new InvalidOperationException("No evaluated SOPS available");
            }

            lock (LockObject)
            {
                // Returns false without starting anything while an earlier read is still running;
                // the handlers of the refused call are not attached.
                if (_readAllLocalRebuildPropertiesWorker != null && _readAllLocalRebuildPropertiesWorker.IsBusy)
                {
                    return false;
                }
                // The SOPS is captured so completion refreshes the one the read used, even if
                // EvaluatedSops has been replaced in the meantime.
                var sops = EvaluatedSops;
                _readAllLocalRebuildPropertiesWorker = new ReadAllLocalRebuildPropertiesWorker(sops);
                if (progressHandler != null)
                {
                    _readAllLocalRebuildPropertiesWorker.ProgressChanged += progressHandler;
                }
                _readAllLocalRebuildPropertiesWorker.RunWorkerCompleted +=
                    (o, args) =>
                        {
                            // Results are used only when the worker finished with no error and no
                            // cancellation; in any other case nothing is published.
                            var localRebuildProperties = (args.Error == null && !args.Cancelled)
                                                             ? args.Result as List<ILocalRebuildProperty>
                                                             : null;
                            if (localRebuildProperties != null)
                            {
                                var properties = new ObservableCollection<ILocalRebuildProperty>();
                                foreach (var prop in localRebuildProperties)
                                {
                                    properties.Add(prop);
                                }

                                // Publishing is skipped when EvaluatedSops was replaced during the
                                // read, since the results belong to the old SOPS.
                                if (ReferenceEquals(sops, _evaluatedSops))
                                {
                                    LocalRebuildProperties = properties;
                                }
                            }
                            sops.Refresh();
                            // The caller receives the current collection as Result, with Error
                            // null and Cancelled false in every case. A failed or stale read
                            // therefore shows only as an unchanged or null LocalRebuildProperties.
                            if (completedHandler != null)
                            {
                                completedHandler(this,
                                                 new RunWorkerCompletedEventArgs(_localRebuildProperties, null, false));
                            }
                        };
                _readAllLocalRebuildPropertiesWorker.RunWorkerAsync();
                return true;
            }
        }

        void IReconfigServices.PerformReconfiguration(ILocalRebuildProperty prop, RunWorkerCompletedEventHandler completedHandler, ProgressChangedEventHandler progressHandler)
        {
            if (EvaluatedSops == null)
            {
                throw new InvalidOperationException("No evaluated SOPS available");
            }

            lock (LockObject)
            {
                // Unlike the read, a busy reconfiguration worker makes this return silently, and
                // the caller's handlers are never called.
                if (_performReconfigurationWorker != null && _performReconfigurationWorker.IsBusy)
                {
                    return;
                }
                var sops = EvaluatedSops;
                _performReconfigurationWorker = new PerformReconfigurationWorker(prop, sops);
                if (progressHandler != null)
                {
                    _performReconfigurationWorker.ProgressChanged += progressHandler;
                }
                _performReconfigurationWorker.RunWorkerCompleted +=
                    (e, o) =>
                        {
                            sops.Refresh();

                            // The worker's error and cancellation are passed on to the caller.
                            if (completedHandler != null)
                            {
                                completedHandler(this, new RunWorkerCompletedEventArgs(_localRebuildProperties, o.Error, o.Cancelled));
                            }
                        };
                _performReconfigurationWorker.RunWorkerAsync();
            }
        }

        public ObservableCollection<ILocalRebuildProperty> LocalRebuildProperties
        {
            get { return _localRebuildProperties; }
            private set
            {
                _localRebuildProperties = value;
                OnPropertyChanged(() => LocalRebuildProperties);
            }
        }

        public IcsSops EvaluatedSops
        {
            get
            {
                return _evaluatedSops;
            }
            set
            {
                // Workers are asked to stop before the SOPS is swapped. Clearing
                // LocalRebuildProperties raises a change notification, so views drop the
                // properties of the old SOPS.
                StopWorkers();
                _evaluatedSops = value;
                LocalRebuildProperties = null;
            }
        }

        /// <summary>
        /// Cancels any execution started with <see cref="ReadAllLocalRebuildProperties"/> or <see cref="PerformReconfiguration"/>; Does not reset <see cref="LocalRebuildProperties"/> or <see cref="EvaluatedSops"/> 
        /// </summary>
        private void StopWorkers()
        {
            // CancelAsync only sets CancellationPending; the worker is not interrupted, and its
            // completion handler still runs.
            if (_readAllLocalRebuildPropertiesWorker != null && _readAllLocalRebuildPropertiesWorker.IsBusy)
            {
                _readAllLocalRebuildPropertiesWorker.CancelAsync();
            }
            if (_performReconfigurationWorker != null && _performReconfigurationWorker.IsBusy)
            {
                _performReconfigurationWorker.CancelAsync();
            }
        }
    }
}
