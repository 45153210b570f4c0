/*
 * Chooses how a measurement is displayed. A continuous measurement gets the bar graph when its
 * physical quantity ID is one of seven fixed IDs, and the text block otherwise; a discrete
 * measurement always gets the discrete template. Items that are not IMeasurement, measurements of
 * any other type, and any exception raised while reading the item all fall back to the base
 * selector.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.Measurement;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public class MeasurementTemplateSelector : DataTemplateSelector
    {
        #region DataTemplate properties

        public DataTemplate BarGraphMeasurementTemplate { get; set; }
        
        public DataTemplate TextBlockMeasurementTemplate { get; set; }

        public DataTemplate DiscreteMeasurementTemplate { get; set; }

        #endregion DataTemplate properties

        #region Selector function

        /// <summary>
        /// Select template to use for presenting the measurement
        /// </summary>
        /// <param name="item"> Measurement Object to present </param>
        /// <param name="container"> Element parent </param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Because of the catch below, a failure while reading Type or PhysicalQuantity, such
            // as a null PhysicalQuantity, yields the base template rather than escaping template
            // selection.
            try
            {
                IMeasurement measurement = item as IMeasurement;
                if (measurement == null)
                {
                    return base.SelectTemplate(item, container);
                }
                switch (measurement.Type)
                {
                    // IDs are compared by exact, case-sensitive string equality, so an ID such as
                    // "voltage" or "Length_cm" falls through to the text block template.
                    case MeasurementType.Continuous:
                        {
                            //Present a continuous/non-discrete measurement as a bargraph
                            if (measurement.PhysicalQuantity.ID == "Voltage" || measurement.PhysicalQuantity.ID == "Temperature" || measurement.PhysicalQuantity.ID == "Current" || measurement.PhysicalQuantity.ID == "Percent" || measurement.PhysicalQuantity.ID == "Length_mm" || measurement.PhysicalQuantity.ID == "Pressure" || measurement.PhysicalQuantity.ID == "SignalStrength")
                            {
                                return this.BarGraphMeasurementTemplate;
                            }
                            else
                            {
                                return this.TextBlockMeasurementTemplate;
                            }
                        }
                    // Discrete measurements skip the physical quantity check entirely.
                    case MeasurementType.Discrete:
                        {
                            return this.DiscreteMeasurementTemplate;
                        }
                    // Types other than Continuous and Discrete get no template of their own.
                    default:
                        return base.SelectTemplate(item, container);
                }
            }
            catch (Exception)
            {
                return base.SelectTemplate(item, container);
            }
        }

        #endregion Selector function
    }
}
