using System;
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.Measurement;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Discrete measurement dataTemplate selector
    /// </summary>
    public class DiscreteMeasurementTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the TextTemplate in xaml
        /// </summary>
        public DataTemplate TextTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the TextAndUnitTemplate in xaml
        /// </summary>
        public DataTemplate TextAndUnitTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ImageTemplate in xaml
        /// </summary>
        public DataTemplate ImageTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// Override SelectTemplate method to select suitable template
        /// </summary>
        /// <param name="item">measurement items</param>
        /// <param name="container">ContentPresenter</param>
        /// <returns>dataTemplate</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            try
            {
                IDiscreteMeasurement discreteMeasurement = item as IDiscreteMeasurement;
                IMeasurement measurement = item as IMeasurement;
                // The item must implement both interfaces; otherwise no template is chosen.
                if (discreteMeasurement != null && measurement != null)
                {
                    if (measurement.PhysicalQuantity.ID == "Dimensionless")
                    {
                        // Dimensionless values show an image when they have an image path, and
                        // text otherwise.
                        return string.IsNullOrEmpty(discreteMeasurement.Value.ImagePath) ? this.TextTemplate : this.ImageTemplate;
                    }
                    else
                    {
                        // Values with a physical quantity are shown with their unit.
                        return this.TextAndUnitTemplate;
                    }
                }

                return null;
            }
            catch (Exception)
            {
                // A null physical quantity or value ends up here and uses the default selection.
                return base.SelectTemplate(item, container);
            }
        }
    }
}
