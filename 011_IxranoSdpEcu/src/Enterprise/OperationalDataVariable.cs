namespace Ixrano.Sdp.Ecu.Enterprise
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Ecu.Facade;
    using Ecu.Facade.Resource;
    using LogHandler;
    using Measurement;
    using ScommWrapper;

    #endregion

    /// <summary>
    /// Operational data variable implementations.
    /// </summary>
    internal class OperationalDataVariable : Ecu.Facade.IOperationalDataVariable
    {
        /// <summary>
        /// Reference to the ICS ovgid (duty cycle) variable.
        /// </summary>
        private readonly IcsDutyCycleVariable _dutyCycleVariable;

        /// <summary>
        /// Reference to the operational data resource.
        /// </summary>
        private readonly Ecu.Facade.Resource.IOperationalDataVariable _resource;
        
        /// <summary>
        /// Container for operational data sample values.
        /// </summary>
        private ObservableCollection<double> _samples;

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operationalDataVariable">Reference to the {@link IOperationalDataVariable} resource, never null.</param>
        /// <param name="sdpServer">Reference to sdp server instance, never null.</param>
        public OperationalDataVariable(
            Ecu.Facade.Resource.IOperationalDataVariable operationalDataVariable,
            ISdpServer sdpServer)
        {
            _resource = operationalDataVariable;
            _dutyCycleVariable = null;
            _samples = null;
            
            // Composite variables get their formula results computed here, once, so that Samples
            // can later read ComputedElement.Result without passing a server again.
            ComputeElements(sdpServer);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operationalDataVariable">Reference to the {@link IOperationalDataVariable} resource.</param>
        /// <param name="dutyCycleVariable">Reference to the {@link IcsDutyCycleVariable}, never null.</param>
        /// <param name="sdpServer">Reference to sdp server instance, never null.</param>
        public OperationalDataVariable(
            Ecu.Facade.Resource.IOperationalDataVariable operationalDataVariable,
            IcsDutyCycleVariable dutyCycleVariable,
            ISdpServer sdpServer)
        {
            _resource = operationalDataVariable;
            _dutyCycleVariable = dutyCycleVariable;
            _samples = null;
            
            ComputeElements(sdpServer);
        }

        /// <summary>
        /// Called by the constructors to perform formula evaluation for elements that need that.
        /// </summary>
        /// <param name="sdpServer">Reference to sdp server instance, never null.</param>
        private void ComputeElements(ISdpServer sdpServer)
        {
            // Only composite variables carry computed elements; for any other type, or with no
            // resource, nothing is evaluated.
            if (_resource != null
                    && _resource.Type == Ecu.Facade.Resource.OperationalDataVariableType.Composite)
            {
                // One failing formula stops the remaining elements in the loop from being
                // computed, and the exception is logged rather than thrown, so construction always
                // completes.
                try
                {
                    foreach (IComputedElement calculatedElem in _resource.VectorElements)
                    {
                        calculatedElem.Compute(sdpServer);
                    }
                }
                catch (Exception)
                {
                    Log.WriteErrorLogEvent("Could not compute formula in operational data variable " + _resource.ScommId + Environment.NewLine);
                }
            }
        }
        #endregion

        /// {@inheritDoc}
        public string NamePresentation
        {
            get 
            {
                if (_resource != null)
                {
                    return _resource.NamePresentation;
                }

                return string.Empty;
            }
        }

        /// {@inheritDoc}
        public string Name
        {
            get
            {
                if (_resource != null)
                {
                    return _resource.Name;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The SCOMM id of the operational data.
        /// </summary>
        public string ScommId
        {
            get
            {
                if (_resource != null)
                {
                    return _resource.ScommId;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The description of the operational data.
        /// </summary>
        public string Description
        {
            get
            {
                if (_resource != null)
                {
                    return _resource.Description;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns NamePresentation.
        /// </summary>
        /// <returns>NamePresentation, never null.</returns>
        public override string ToString()
        {
            return _resource.NamePresentation;
        }

        /// {@inheritDoc}
        public int NumberOfBreakpointAxes
        {
            get
            {
                // Breakpoints from the specification take precedence over the duty cycle variable;
                // a non-null but empty list gives 0 here without consulting the duty cycle
                // variable.
                if(_resource != null 
                    && _resource.Breakpoints != null)
                {
                    return _resource.Breakpoints.Count;
                }

                if (_dutyCycleVariable != null)
                {
                    return _dutyCycleVariable.NumberOfBreakpointAxes;
                }

                return 0;
            }
        }

        /// {@inheritDoc}
        public int Dimension
        {
            get
            {
                if(_resource != null 
                    && _resource.Breakpoints != null)
                {
                    // The extra dimension is the sample axis itself, so one breakpoint axis gives
                    // a dimension of 2.
                    return _resource.Breakpoints.Count + 1;
                }

                if (_dutyCycleVariable != null)
                {
                    return _dutyCycleVariable.Dimension;
                }

                return 0;
            }
        }

        /// {@inheritDoc}
        public string SampleUnit
        {
            get
            {
                if (_resource != null
                    && !string.IsNullOrEmpty(_resource.PhysicalQuantity))
                {
                    Ixrano.Sdp.Measurement.Facade.Resource.IPhysicalQuantity physicalQuantity =
                            Factory.GetIBSManager().GetPhysicalQuantity(_resource.PhysicalQuantity);

                    // No null check is made on the returned physical quantity before reading its
                    // standard unit.
                    return physicalQuantity.StandardUnit.NamePresentation;
                }

                if (_dutyCycleVariable != null)
                {
                    return _dutyCycleVariable.SampleUnit;
                }

                // Returns null rather than an empty string when neither source knows a unit,
                // unlike the name properties.
                return null;
            }
        }

        /// {@inheritDoc}
        public ObservableCollection<double> Samples
        {
            get 
            {
                // Samples are cached after the first call; later calls return the same collection,
                // so changes in the duty cycle variable are not picked up.
                if(_samples != null)
                {
                    return _samples;
                }

                return GetSamples();
            }
        }

        /// <summary>
        /// Reads sample values from the ovg duty cycle variable and converts their units if needed.
        /// </summary>
        /// <returns>List with sample values in specification unit or NULL if the variable don't contain any samples.</returns>
        private ObservableCollection<double> GetSamples()
        {
            Ixrano.Sdp.Measurement.Facade.Resource.IPhysicalQuantity specPhysicalQuantity = null;
            Ixrano.Sdp.Measurement.Facade.Resource.IUnit scommUnit = null;
            bool unitConversionNeeded = false;

            // Without vector elements there is nothing to map, so no samples are produced and the
            // cache stays null, meaning the next call tries again.
            if (_resource == null
                || _resource.VectorElements == null)
            {
                return null;
            }

            // The cache is assigned before filling, so it is set even when the collection ends up
            // empty.
            _samples = new ObservableCollection<double>();

            // Take samples from ovgid.
            if (_dutyCycleVariable != null)
            {
                // Also get the physical quantities and possibly conversion factor between the units to be able to convert the sample values to the correct unit later.
                
                // Get scomm unit.
                if (_dutyCycleVariable.SampleUnit != null)
                {
                    scommUnit = Factory.CreateUnit(_dutyCycleVariable.SampleUnit);
                }

                // Get specification physical quantity.
                if (!string.IsNullOrEmpty(_resource.PhysicalQuantity))
                {
                    specPhysicalQuantity = Factory.GetIBSManager().GetPhysicalQuantity(_resource.PhysicalQuantity);
                }
                
                
                // Determine if units need to be converted.
                if (specPhysicalQuantity != null
                    && scommUnit != null)
                {
                    // The check is made once here rather than per sample, because every element of
                    // the variable shares the same unit.
                    unitConversionNeeded = UnitConversionNeeded(specPhysicalQuantity, scommUnit);
                }

                foreach (IOperationalDataElement element in _resource.VectorElements)
                {

                    // Elements whose VectorIndex lies past the end of the read samples are dropped
                    // rather than padded, so the result can be shorter than the element list and
                    // its positions no longer match VectorIndex.
                    if(_dutyCycleVariable.Samples.Count > element.VectorIndex)
                    {
		                // A value outside the element's MinValue..MaxValue becomes NaN. If either
		                // bound is NaN (attribute missing) every comparison is false, so every
		                // sample of that element becomes NaN.
		                if (_dutyCycleVariable.Samples[element.VectorIndex] >= ((IVectorElement)element).MinValue
                                && _dutyCycleVariable.Samples[element.VectorIndex] <= ((IVectorElement)element).MaxValue)
                        {
                            double sample = _dutyCycleVariable.Samples[element.VectorIndex];

                            // Convert sample values to the standard unit in the specification if needed (mapped with physical quantity) and store for later comparison.
                            if (unitConversionNeeded)
                            {
                                // The value passes through decimal for the conversion; a double
                                // that is NaN, infinite or outside the decimal range throws here.
                                _samples.Add((double)Factory.Convert((decimal)sample, specPhysicalQuantity.StandardUnit, specPhysicalQuantity.Units[scommUnit.Name]));
                            }
                            else
                            {
                                _samples.Add(sample);
                            }
                        }
                        else
                        {
                            _samples.Add(double.NaN);
                        }
                    }
                }
                // With a duty cycle variable present, computed element results are never used.
                return _samples;
            }


            // Take samples from calculated elements.
            foreach (IOperationalDataElement element in _resource.VectorElements)
            {
                IComputedElement computedElement = element as IComputedElement;
                if (computedElement != null)
                {
                    // Any element that is not computed adds NaN, so the result keeps one entry per
                    // element, in element order.
                    _samples.Add(computedElement.Result);
                }
                else
                {
                    _samples.Add(double.NaN);
                }
            }
            return _samples;
        }

        /// <summary>
        /// Compares physical quantities declared in the specification with physical quantity(unit) in the ECU.
        /// </summary>
        /// <param name="specPhysicalQuantity">Physical quantity declared in specification.</param>
        /// <param name="scommUnit">Scomm unit that is used in the ECU, never null.</param>
        /// <returns>
        /// True if the physical quantity declared in the specification differs from that of the ECU,
        /// or false if the physical quantity does NOT differ.
        /// </returns>
        private static bool UnitConversionNeeded(
            Ixrano.Sdp.Measurement.Facade.Resource.IPhysicalQuantity specPhysicalQuantity,
            Ixrano.Sdp.Measurement.Facade.Resource.IUnit scommUnit)
        {
            // Only return true if unit in scomm is same dimension as standard unit and different from standard unit in specification.
            if (specPhysicalQuantity != null
                && scommUnit != null
                && specPhysicalQuantity.StandardUnit.Name != scommUnit.Name
                && specPhysicalQuantity.Units.ContainsKey(scommUnit.Name))
            {
                return true;
            }

            // No conversion is needed.
            return false;
        }

        /// {@inheritDoc}
        public IcsDutyCycleVariable.AxisType GetAxisType(int axis)
        {
            // Try with operational data variable first, then with duty cycle variable.
            if (_resource != null
                    && _resource.Breakpoints != null
                    && _resource.Breakpoints.Count > axis)
            {
                return _resource.Breakpoints[axis].Type;
            }

            if (_dutyCycleVariable != null)
            {
                IcsDutyCycleVariable.AxisType axisType = IcsDutyCycleVariable.AxisType.Unknown;
                // A return value of 0 means success; any other value leaves the default Unknown in
                // place.
                long result = _dutyCycleVariable.GetAxisType(axis, ref axisType);
                if (0L == result)
                {
                    return axisType;
                }
            }

            // Return default type if neither variables could return the axis breakpoint type.
            return IcsDutyCycleVariable.AxisType.Unknown;
        }

        /// {@inheritDoc}
        public string GetAxisUnit(int axis)
        {
            // Try with operational data variable first, then with duty cycle variable.
            if (_resource != null
                    && _resource.Breakpoints != null
                    && _resource.Breakpoints.Count > axis)
            {
                // The unit comes from the specification's standard unit, which is the unit
                // GetDoubleAxisBreakpoints converts into.
                return Factory.GetIBSManager().GetPhysicalQuantity(_resource.Breakpoints[axis].PhysicalQuantity).StandardUnit.NamePresentation;
            }

            if (_dutyCycleVariable != null)
            {
                string axisUnit = string.Empty;
                long result = _dutyCycleVariable.GetAxisUnit(axis, ref axisUnit);
                // An empty unit string from the ECU is treated like a failure, so an empty string
                // is returned either way.
                if (0L == result
                    && !string.IsNullOrEmpty(axisUnit))
                {
                    return axisUnit;
                }
            }

            // Return default unit if neither variables could return the axis breakpoint unit.
            return string.Empty;
        }

        /// <summary>
        /// Reads the axis breakpoint values from the ovg duty cycle variable and converts their units if needed.
        /// </summary>
        /// <param name="axis">The ovg axis index to get breakpoints for, never less than zero.</param>
        /// <returns>List holding the breakpoints or NULL if the specified axis don't have any numeric breakpoints.</returns>
        private ObservableCollection<double> GetDoubleAxisBreakpoints(int axis)
        {
            Ixrano.Sdp.Measurement.Facade.Resource.IPhysicalQuantity specPhysicalQuantity = null;
            Ixrano.Sdp.Measurement.Facade.Resource.IUnit scommUnit = null;
            // Passed by ref to the duty cycle variable, which may replace this instance.
            ObservableCollection<double> breakpoints = new ObservableCollection<double>();
            bool unitConversionNeeded = false;

            // When the specification has no entry for this axis, no conversion is done and the raw
            // ECU values are returned.
            if (_resource != null
                    && _resource.Breakpoints != null
                    && _resource.Breakpoints.Count > axis)
            {
                // Get specification physical quantity.
                specPhysicalQuantity = Factory.GetIBSManager().GetPhysicalQuantity(_resource.Breakpoints[axis].PhysicalQuantity);
            }

            if (_dutyCycleVariable != null)
            {
                // Get scomm unit.
                string scommUnitName = string.Empty;
                long result = _dutyCycleVariable.GetAxisUnit(axis, ref scommUnitName);
                if (0L == result
                    && !string.IsNullOrEmpty(scommUnitName))
                {
                    scommUnit = Factory.CreateUnit(scommUnitName);
                }
            }

            // Determine if units need to be converted.
            if (specPhysicalQuantity != null
                && scommUnit != null)
            {
                unitConversionNeeded = UnitConversionNeeded(specPhysicalQuantity, scommUnit);
            }

            if (_dutyCycleVariable != null)
            {
                long result = _dutyCycleVariable.GetAxisBreakpoints(axis, ref breakpoints);
                if (0L == result)
                {
                    // Convert breakpoint values to the unit in the specification if needed (mapped with physical quantity).
                    if (unitConversionNeeded)
                    {
                        var convertedBreakpoints = new ObservableCollection<double>();
                        foreach (double value in breakpoints)
                        {
                            // Each breakpoint is converted through decimal as for samples; a NaN
                            // breakpoint is kept as NaN, since NaN values stand for string entries.
                            if (double.IsNaN(value))
                            {
                                convertedBreakpoints.Add(value);
                                continue;
                            }
                            convertedBreakpoints.Add((double)Factory.Convert((decimal)value, specPhysicalQuantity.StandardUnit, specPhysicalQuantity.Units[scommUnit.Name]));
                        }
                        return convertedBreakpoints;
                    }
                    else
                    {
                        return breakpoints;
                    }
                }
            }

            // No axis breakpoints was found, return null (for string breakpoints, enum et cetera).
            return null;
        }

        /// <summary>
        /// Reads the axis breakpoint values from the specification.
        /// </summary>
        /// <param name="axis">The ovg axis index to get breakpoints for, never less than zero.</param>
        /// <returns>List holding the breakpoints or NULL if the specified axis don't have any string breakpoints.</returns>
        private ObservableCollection<string> GetStringAxisBreakpoints(int axis)
        {
            if (_resource != null
                    && _resource.Breakpoints != null
                    && _resource.Breakpoints.Count > axis)
            {
                // The specification list itself is returned, not a copy, so changes made by a
                // caller change the resource.
                return _resource.Breakpoints[axis].BreakpointAxes;
            }

            return null;
        }

        /// {@inheritDoc}
        public ObservableCollection<string> GetAxisBreakpointDescriptions(int axis)
        {
            if (_dutyCycleVariable != null)
            {
                ObservableCollection<string> breakpoints = new ObservableCollection<string>();
                long result = _dutyCycleVariable.GetAxisBreakpointDescriptions(axis, ref breakpoints);
                if (0L == result)
                {
                    return breakpoints;
                }
            }

            return null;
        }

        /// {@inheritDoc}
        public ObservableCollection<string> GetAxisBreakpoints(int axis)
        {
            // Retrieve the breakpoints from the specification if this is a composite operational data variable.
            if (_resource.Type == Ecu.Facade.Resource.OperationalDataVariableType.Composite)
            {
                return GetStringAxisBreakpoints(axis);
            }

            ObservableCollection<string> axisBreakpoints = new ObservableCollection<string>();

            ObservableCollection<double> breakpoint = GetDoubleAxisBreakpoints(axis);

            if (breakpoint != null)
            {
                foreach (double breakpointAxis in breakpoint)
                {
                    if (!double.IsNaN(breakpointAxis))
                    {
                        // ToString uses the current culture, so the decimal separator in labels
                        // follows the machine's locale.
                        axisBreakpoints.Add(breakpointAxis.ToString());
                    }
                    else
                    {
                        // NaN value from ovg variable, treat as valid value (to be able to select strings as values).
                        axisBreakpoints.Add(string.Empty);
                    }
                }
            }

            // The axis type decides how the labels are formatted; an Unknown axis returns null
            // even when breakpoints were read.
            switch (GetAxisType(axis))
            {
                // Boolean axes are turned into range labels: breakpoints 10 and 20 give "<10",
                // "<20", ">20", one label more than there are breakpoints.
                case IcsDutyCycleVariable.AxisType.Boolean:
                    IEnumerator<string> breakpointEnumerator = axisBreakpoints.GetEnumerator();
                    string last = string.Empty;
                    ObservableCollection<string> newAxisBreakpoints = new ObservableCollection<string>();

                    while (breakpointEnumerator.MoveNext())
                    {
                        if (string.IsNullOrEmpty(breakpointEnumerator.Current))
                        {
                            newAxisBreakpoints.Add(string.Empty);
                        }
                        else
                        {
                            newAxisBreakpoints.Add("<" + breakpointEnumerator.Current);
                        }
                        
                        last = breakpointEnumerator.Current;
                    }

                    if (!string.IsNullOrEmpty(last))
                    {
                        newAxisBreakpoints.Add(">" + last);
                    }
                    else
                    {
                        // An empty last breakpoint, or no breakpoints at all, still adds an empty
                        // final label, so the count stays breakpoints plus one.
                        newAxisBreakpoints.Add(string.Empty);
                    }
                    return newAxisBreakpoints;
                case IcsDutyCycleVariable.AxisType.Double:
                    return axisBreakpoints;
                case IcsDutyCycleVariable.AxisType.Enum:
                    return axisBreakpoints;
                case IcsDutyCycleVariable.AxisType.Int32:
                    return axisBreakpoints;
                case IcsDutyCycleVariable.AxisType.String:
                    return axisBreakpoints;
                case IcsDutyCycleVariable.AxisType.Unknown:
                    return null;
                default:
                    return axisBreakpoints;
            }
        }
    }
}
