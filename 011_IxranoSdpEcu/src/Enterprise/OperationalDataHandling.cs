using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.LogHandler;
using IOperationalDataVariable = Ixrano.Sdp.Ecu.Facade.IOperationalDataVariable;
using IOperationalDataGroup = Ixrano.Sdp.Ecu.Facade.IOperationalDataGroup;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    /// <summary>
    /// Transfers requests that concerns operational data to its processor.
    /// </summary>
    internal class OperationalDataHandling : IOperationalDataHandling
    {
        /// <summary>
        /// Request methods post a task on the shared info object and then block until
        /// OperationalDataCallback signals completion.
        /// </summary>
        private readonly OperationalDataInfo _operationalDataInfo;
        private readonly object _lockObject = new object();
        private readonly AutoResetEvent _syncEvent = new AutoResetEvent(false);

        /// <summary>
        /// Initializes a new instance of the OperationalDataHandling class.
        /// </summary>
        /// <param name="operationalDataInfo">
        /// The operational data information.
        /// </param>
        public OperationalDataHandling(OperationalDataInfo operationalDataInfo)
        {
            _operationalDataInfo = operationalDataInfo;
        }

        /// <summary>
        /// Gets a collection of all the operational data variables.
        /// </summary>
        public ICollection<IOperationalDataVariable> OperationalDataVariables
        {
            get
            {
                return _operationalDataInfo.OperationalDataVariables.Values;
            }
        }

        /// <summary>
        /// This property gets a list of operational data vectors as OperationalDataGroup.
        /// </summary>
        public ObservableCollection<IOperationalDataGroup> OperationalDataGroups
        {
            get
            {
                return _operationalDataInfo.OperationalDataGroups;
            }
        }

        /// <summary>
        /// Creates operation data variables.
        /// </summary>
        public void CreateOperationalDataVariables()
        {
            // The lock keeps only one task pending at a time. WaitOne has no timeout, so the call
            // blocks until the callback sets the event.
            lock (_lockObject)
            {
                _operationalDataInfo.OperationalDataTask = new OperationalDataTaskData(OperationalDataTaskData.TaskType.CreateVariables);
                _syncEvent.WaitOne();
            }
        }

        /// <summary>
        /// Gets an operational data variable.
        /// </summary>
        /// <param name="variableName">
        /// The variable name.
        /// </param>
        /// <returns>Ixrano.Sdp.Ecu.Facade.OperationalDataVariable</returns>
        public IOperationalDataVariable GetOperationalDataVariable(string variableName)
        {
            IOperationalDataVariable variable;
            // Returns null when the variable map has not been built yet or the name is unknown.
            if (_operationalDataInfo.OperationalDataVariables != null
                && _operationalDataInfo.OperationalDataVariables.TryGetValue(variableName, out variable))
            {
                return variable;
            }
            return null;
        }

        /// <summary>
        /// Executes the request to get duty cycle variables.
        /// </summary>
        /// <returns>The duty cycle variables by name.</returns>
        public Dictionary<string, IcsDutyCycleVariable> GetDutyCycleVariables()
        {
            lock (_lockObject)
            {
                _operationalDataInfo.OperationalDataTask = new OperationalDataTaskData(OperationalDataTaskData.TaskType.GetDutyCycleVariables);
                // The auto-reset event releases exactly one waiter and then resets.
                _syncEvent.WaitOne();
                return _operationalDataInfo.DutyCycleVariables;
            }
        }

        /// <summary>
        /// Gets the scalar value.
        /// </summary>
        /// <param name="variableName">
        /// The variable name.
        /// </param>
        /// <returns>
        /// The double scalar value.
        /// </returns>
        public double GetScalarValue(string variableName)
        {
            var var = GetOperationalDataVariable(variableName);
            // Only one-dimensional variables with at least one sample give a value, namely the
            // first sample. Anything else returns NaN, which callers treat as missing.
            if (var != null && var.Dimension == 1 && var.Samples.Count > 0)
            {
                return var.Samples[0];
            }
            return double.NaN;
        }

        /// <summary>
        /// Transfers the callback information about successfully completion to SDP. 
        /// </summary>
        public void OperationalDataCallback()
        {
            // If this is called while nobody is waiting, the event stays set and the next request
            // returns at once.
            _syncEvent.Set();
        }
    }
}
