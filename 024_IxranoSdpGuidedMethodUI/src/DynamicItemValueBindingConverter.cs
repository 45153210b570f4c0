/*
 * Turns a bound measurement into a value a view can show, branching on its MeasurementType:
 * continuous measurements become a rounded double, discrete ones an image path or presentation
 * name depending on the binding target, and state measurements their raw discrete value. Each
 * branch also checks that the value implements the matching interface, and a mismatch, null input
 * or unhandled type yields null. Only one-way conversion is supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Controls;

using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.GuidedMethod.User;
using Ixrano.Sdp.GuidedMethod;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.ECU;
using Ixrano.Sdp.Measurement;
using Ixrano.Sdp.Measurement.Facade;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public class DynamicItemValueBindingConverter : IValueConverter
    {
        #region IValueConverter members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value != null)
            {
                // Anything that is not an IMeasurement returns null before its type is read.
                IMeasurement contMeasurement = value as IMeasurement;
                MeasurementType type;
                if(contMeasurement != null)
                {
                    type = contMeasurement.Type;
                }
                else
                {
                    return null;
                }

                if(type == MeasurementType.Continuous)
                {
                    // A continuous type on an object lacking IContinuousMeasurement skips to the
                    // final null return.
                    if(value is IContinuousMeasurement )
                    {
                        IContinuousMeasurement measurement = (IContinuousMeasurement)value;
                        double tmp = measurement.Value;
                        // Without a parameter the result is NaN rather than the unrounded value,
                        // and a parameter that is not a boxed int keeps 4 decimals. E.g. 2.71828
                        // with parameter 2 rounds to 2.72.
                        if (parameter != null)
                        {
                            int numOfDecimals = 4;
                            if (parameter is int)
                            {
                                numOfDecimals = (int) parameter;
                            }
                            double returnvalue = Double.NaN;
                            returnvalue = Math.Round(tmp, numOfDecimals);
                            return returnvalue;
                        }
                        else
                        {
                            return Double.NaN;
                        }
                    }
                }
                else if (type == MeasurementType.Discrete)
                {
                    if (value is IDiscreteMeasurement)
                    {
                        IDiscreteMeasurement measurement = (IDiscreteMeasurement)value;
                        // The IxranoState check sits inside the Discrete branch, so this
                        // condition can only hold if Type returns different values between reads.
                        if (measurement.PhysicalQuantity.ID == "Dimensionless" && contMeasurement.Type == MeasurementType.IxranoState)
                        {
                            if (String.IsNullOrEmpty(measurement.Value.ImagePath))
                            {
                                return measurement.Value;
                            }
                            else
                            {
                                return measurement.Value;
                            }
                        }
                        else
                        {
                            // The target is matched by full type name, so only a target of exactly
                            // ImageSource gets the ImagePath string; any other target, such as
                            // text, gets NamePresentation.
                            if (targetType.FullName == "System.Windows.Media.ImageSource")
                            {
                                return measurement.Value.ImagePath;
                            }
                            else
                            {
                                return measurement.Value.NamePresentation;
                            }
                        }
                    }
                }
                else if (type == MeasurementType.IxranoState)
                {
                    // The discrete Value object itself is returned, leaving how it is drawn to the
                    // bound element or its template.
                    if (value is IDiscreteMeasurement)
                    {
                        IDiscreteMeasurement measurement = (IDiscreteMeasurement)value;
                        return measurement.Value;
                    }
                }

                // Reached when the type matched but the interface check failed, or when the type
                // is none of the three handled here.
                return null;
                
            }
            else
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
