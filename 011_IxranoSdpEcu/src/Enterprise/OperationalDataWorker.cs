/*
 * Runs one pending operational-data task against an ECU and stores the results on the shared
 * OperationalDataInfo. DoTask chooses the work by task type: read statistics, refresh the duty
 * cycle variables from the ECU's read ids, or do a full rebuild. A full rebuild reads statistics,
 * refreshes the duty cycle variables, builds variable wrappers keyed by ScommId, and finally
 * builds groups. Groups look up each member variable by name through the server's operational data
 * handling. After a handled task, the task is cleared and OperationalDataHandling's callback is
 * invoked. Every duty cycle variable that is fetched is also dumped to the developer log.
 */
namespace Ixrano.Sdp.Ecu.Enterprise
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Ixrano.Sdp.Ecu.Facade;

    using Ixrano.Sdp.Ecu.Facade.Resource;
    using Ixrano.Sdp.LogHandler;
    using Ixrano.Sdp.ScommWrapper;
    using IOperationalDataVariable = Ixrano.Sdp.Ecu.Facade.IOperationalDataVariable;
    using IOperationalDataGroup = Ixrano.Sdp.Ecu.Facade.IOperationalDataGroup;

    /// <summary>
    /// Defines the operational data worker class /> object.
    /// </summary>
    /// <remarks> Created 2013-06-10 </remarks>
    internal class OperationalDataWorker
    {
        /// <summary>
        /// Do the task that was sent in for Operational Data.
        /// </summary>
        /// <param name="operationalDataInfo">
        /// The operational data info.
        /// </param>
        /// <remarks> Created 2013-06-10 </remarks>
        public void DoTask(OperationalDataInfo operationalDataInfo)
        {
            // A null task means nothing is pending, so the method returns before the task is
            // cleared and before the completion callback runs.
            if (operationalDataInfo.OperationalDataTask == null)
            {
                return;
            }

            // An unknown task type throws here, so the task is not cleared and no callback is made
            // for it.
            switch (operationalDataInfo.OperationalDataTask.Task)
            {
                case OperationalDataTaskData.TaskType.ReadStatistics:
                    operationalDataInfo.IcsCommonEcu.ReadStatistics();
                    break;
                case OperationalDataTaskData.TaskType.GetDutyCycleVariables:
                    GetDutyCycleVariables(operationalDataInfo);
                    break;
                // The full chain runs only when the server has a resource description. Without
                // one, nothing is rebuilt, but the task is still cleared and the callback still
                // fires.
                case OperationalDataTaskData.TaskType.CreateVariables:
                    if (operationalDataInfo.SdpServer.Resource != null)
                    {
                        operationalDataInfo.IcsCommonEcu.ReadStatistics();
                        // This must run before CreateOperationalDataVariables, which matches
                        // resource variables against the DutyCycleVariables dictionary filled
                        // here.
                        GetDutyCycleVariables(operationalDataInfo);
                        CreateOperationalDataVariables(operationalDataInfo);
                        CreateOperationalDataGroups(operationalDataInfo);
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Clearing the task before the callback marks it handled. A later DoTask on the same
            // info returns early unless a new task has been set.
            operationalDataInfo.OperationalDataTask = null;
            ((OperationalDataHandling)operationalDataInfo.SdpServer.OperationalDataHandling).OperationalDataCallback();
        }

        #region Operational Data handling

        /// <summary>
        /// The create operational data variables.
        /// </summary>
        /// <param name="operationalDataInfo">The operational data info.</param>
        /// <remarks> Created 2013-06-11 </remarks>
        private void CreateOperationalDataVariables(OperationalDataInfo operationalDataInfo)
        {
            // An existing dictionary is cleared in place rather than replaced, so the same
            // instance stays on the info object.
            if (operationalDataInfo.OperationalDataVariables == null)
            {
                operationalDataInfo.OperationalDataVariables =
                    new Dictionary<string, IOperationalDataVariable>();
            }
            else
            {
                operationalDataInfo.OperationalDataVariables.Clear();
            }

            // Entries are keyed by ScommId, and Dictionary.Add throws ArgumentException if two
            // resource variables share a ScommId.
            foreach (var operationalDataVariable
                in operationalDataInfo.SdpServer.Resource.OperationalDataVariables)
            {
                if (operationalDataVariable == null)
                {
                    continue;
                }

                // Composite variables are wrapped on their own and need no duty cycle variable
                // from the ECU.
                if (operationalDataVariable.Type ==
                    OperationalDataVariableType.Composite)
                {
                    operationalDataInfo.OperationalDataVariables.Add(operationalDataVariable.ScommId,
                                                                 new OperationalDataVariable(operationalDataVariable,
                                                                                             operationalDataInfo.SdpServer));
                }
                else
                {
                    IcsDutyCycleVariable foundDutyCycleVariable;
                    // A non-composite variable is kept only if the ECU returned a duty cycle
                    // variable with the same ScommId. For example, resource ids A (composite), B
                    // and C with only B read from the ECU leave the dictionary holding A and B; C
                    // is dropped silently.
                    if (operationalDataInfo.DutyCycleVariables.TryGetValue(operationalDataVariable.ScommId,
                                                                  out foundDutyCycleVariable))
                    {
                        operationalDataInfo.OperationalDataVariables.Add(operationalDataVariable.ScommId,
                                                                     new OperationalDataVariable(
                                                                         operationalDataVariable,
                                                                         foundDutyCycleVariable,
                                                                         operationalDataInfo.SdpServer));
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves the existing duty cycle variables.
        /// </summary>
        /// <remarks> Created 2013-06-10 </remarks>
        private void GetDutyCycleVariables(OperationalDataInfo operationalDataInfo)
        {
            // Clearing first stops entries from an earlier read surviving. If the ECU has no id
            // collection, the result is an empty dictionary.
            operationalDataInfo.DutyCycleVariables.Clear();

            if (operationalDataInfo.IcsCommonEcu.AllReadDutyCycleVariableIds == null)
            {
                return;
            }

            // The id collection is enumerated without generics, so each item is cast to string and
            // a non-string item would throw InvalidCastException.
            IEnumerator enumAllReadDutyCycleVariableIds =
                operationalDataInfo.IcsCommonEcu.AllReadDutyCycleVariableIds.GetEnumerator();

            while (enumAllReadDutyCycleVariableIds.MoveNext())
            {
                var allReadDutyCycleVariableIds =
                    (string)enumAllReadDutyCycleVariableIds.Current;

                // Null ids are skipped without fetching anything.
                if (allReadDutyCycleVariableIds != null)
                {
                    IcsDutyCycleVariable icsDutyCycleVariable;
                    // The variable is returned through the out parameter, and whatever comes back
                    // is logged and then stored.
                    operationalDataInfo.IcsCommonEcu.GetDutyCycleVariable(allReadDutyCycleVariableIds,
                                                                  out icsDutyCycleVariable);

                    // Debug code
                    LogDutyCycleVariableInfo(icsDutyCycleVariable);

                    // For a duplicate id, the first fetched variable is kept. Later copies are
                    // still fetched and logged, but they are not stored.
                    if (!operationalDataInfo.DutyCycleVariables.ContainsKey(
                        allReadDutyCycleVariableIds))
                    {
                        operationalDataInfo.DutyCycleVariables.Add(allReadDutyCycleVariableIds,
                                                   icsDutyCycleVariable);
                    }
                }
            }
        }

        /// <summary>
        /// The create operational data group.
        /// </summary>
        /// <param name="operationalDataInfo"> The operational data info </param>
        /// <remarks> Created 2012-05-18 </remarks>
        internal void CreateOperationalDataGroups(OperationalDataInfo operationalDataInfo)
        {
            // A new collection is built and assigned at the end, so the previous groups are
            // replaced, not edited.
            var odGroups = new ObservableCollection<IOperationalDataGroup>();

            foreach (var operationalDataGroup in
                operationalDataInfo.SdpServer.Resource.OperationalDataGroups)
            {
                if (operationalDataGroup == null)
                {
                    continue;
                }

                OperationalDataGroup odGroup =
                    new OperationalDataGroup(operationalDataInfo, operationalDataGroup);
                // Each group's members are resolved from the variable names in its resource
                // definition.
                odGroup.OperationalDataVariables =
                    GetOperationalDataGroupVariables(operationalDataInfo,
                                                     operationalDataGroup.
                                                         OperationalDataVariables);
                odGroups.Add(odGroup);
            }

            // The collection is assigned only after every group has been built, so the info object
            // never holds a partly filled list from this call.
            operationalDataInfo.OperationalDataGroups = odGroups;
        }

        /// <summary>
        /// Retrieves the IOperationalDataVariables for an operational data group variable name. 
        /// The dictionary consists of pairs with the variable key as the key in the dictionary 
        /// and the variable name as value.
        /// </summary>
        /// <param name="serverInfo">
        /// The operational data info.
        /// </param>
        /// <param name="dictVariables">
        /// The dictionary of different variables.
        /// </param>
        /// <returns>
        /// Retrieves a collection of IOperationalDataVariables for an operational data group 
        /// variable name.
        /// </returns>
        /// <remarks> Created 2013-10-13 </remarks>
        private ICollection<IOperationalDataVariable>
            GetOperationalDataGroupVariables(
            OperationalDataInfo serverInfo, IDictionary<int, string> dictVariables)
        {
            List<IOperationalDataVariable> odVariables =
                new List<IOperationalDataVariable>();

            // Only the dictionary values (variable names) are used and the int keys are ignored.
            // Order follows the dictionary's enumeration.
            foreach (var varName in dictVariables.Values)
            {
                IOperationalDataVariable odVariable =
                    serverInfo.SdpServer.OperationalDataHandling.GetOperationalDataVariable(
                        varName);

                // A name that does not resolve is dropped, so a group can end up with fewer
                // variables than its definition lists.
                if (odVariable != null)
                {
                    odVariables.Add(odVariable);
                }
            }

            return odVariables;
        }

        #endregion Operational Data handling

        #region Dump info

        /// <summary>
        /// For log purpose. Log the DutyCycleVariable info.
        /// </summary>
        /// <remarks> Created 2012-06-22 </remarks>
        private void LogDutyCycleVariableInfo(IcsDutyCycleVariable icsDutyCycleVariable)
        {
            // Builds one multi-line text block per variable, starting with its identity fields and
            // the axis count that drives the loop below.
            string retVal = "\n*** DutyCycleVariable ***\nUniqueId: " +
                                icsDutyCycleVariable.UniqueId +
                                "\nDimension: " + icsDutyCycleVariable.Dimension +
                                "\nLabel: " + icsDutyCycleVariable.Label +
                                "\nNumberOfBreakpointAxes: " +
                                icsDutyCycleVariable.NumberOfBreakpointAxes;

            // The index passed to the getters is zero-based, while the printed number is
            // one-based. With two axes, i = 0 and 1 print "Axis no: 1" and "Axis no: 2".
            for (int i = 0; i < icsDutyCycleVariable.NumberOfBreakpointAxes; i++)
            {
                retVal += "\nAxis no: " + (i + 1);
                // The axis type starts at the enum's zero value and is filled by reference, so the
                // zero value is printed if the getter leaves it unchanged.
                IcsDutyCycleVariable.AxisType type = 0;
                icsDutyCycleVariable.GetAxisType(i, ref type);
                retVal += "\nAxis type: " + type;
                var axisUnit = string.Empty;
                icsDutyCycleVariable.GetAxisUnit(i, ref axisUnit);
                retVal += "\nAxis unit: " + axisUnit;

                // A fresh empty collection is passed by reference, and the getter may replace it,
                // including with null.
                var axisBreakpoints = new ObservableCollection<double>();
                icsDutyCycleVariable.GetAxisBreakpoints(i, ref axisBreakpoints);

                // The breakpoint header is written only when at least one breakpoint will follow.
                if (axisBreakpoints != null && axisBreakpoints.Count > 0)
                {
                    retVal += "\nAxis breakpoints: ";
                }

                // A null list from GetAxisBreakpoints is treated as empty.
                foreach (double onebreak in axisBreakpoints ?? new ObservableCollection<double>())
                {
                    retVal += onebreak + " ";
                }

                var axisBreakpointDescriptions = new ObservableCollection<string>();
                icsDutyCycleVariable.GetAxisBreakpointDescriptions(i, ref axisBreakpointDescriptions);

                if (axisBreakpointDescriptions != null &&
                    axisBreakpointDescriptions.Count > 0)
                {
                    retVal += "\nAxis breakpoint descriptions:";
                }

                // A null list from GetAxisBreakpointDescriptions is treated as empty.
                foreach (string desc in axisBreakpointDescriptions ?? new ObservableCollection<string>())
                {
                    // Null or empty descriptions are left out, but the header above is still
                    // written if the list has any entries.
                    if (!string.IsNullOrEmpty(desc))
                    {
                        retVal += "\n" + desc;
                    }
                }
            }

            retVal += "\nSamples: ";

            // Samples are appended space-separated on a single line after the per-axis sections.
            foreach (double sample in icsDutyCycleVariable.Samples)
            {
                retVal += sample + " ";
            }

            retVal += "\nSample unit: " +
                      icsDutyCycleVariable.SampleUnit;

            // The whole dump goes out as a single developer log event.
            Log.WriteDeveloperLogEvent(retVal);
        }

        #endregion Dump info
    }
}
