using System.Windows;
using System.Windows.Controls;

namespace Ixrano.Sdp.ECU.UI
{
  /// <summary>
  /// ActivatableTemplateSelector
  /// </summary>
  public class ActivatableTemplateSelector : DataTemplateSelector
  {
    /// <summary>
    /// Gets or sets the ContinuousIOActivationTemplate
    /// </summary>
    /// <value>DataTemplate the item uses</value>
    public DataTemplate ContinuousIOActivationTemplate { get; set; }

    /// <summary>
    /// Gets or sets the DiscreteIOActivationTemplate
    /// </summary>
    /// <value>DataTemplate the item uses</value>
    public DataTemplate DiscreteIOActivationTemplate { get; set; }

    /// <summary>
    /// Gets or sets the IxranoStateIOActivationTemplate
    /// </summary>
    /// <value>DataTemplate the item uses</value>
    public DataTemplate IxranoStateIOActivationTemplate { get; set; }

    /// <summary>
    /// Selects a template depending on what type of item it is.
    /// </summary>
    /// <param name="item">object to test</param>
    /// <param name="container">DependencyObject calling</param>
    /// <returns>The DataTepmlate the item uses</returns>
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      // Items that are not IActivatable, or whose service is not activatable, fall back to the
      // default template.
      IActivatable activatable = item as IActivatable;
      if (activatable != null)
      {
        if (activatable.IOService.IsActivatable)
        {
          // The checks run in order, so a service that is both continuous and discrete gets the
          // continuous template.
          if (activatable.IOService.IsContinuous)
          {
            return ContinuousIOActivationTemplate;
          }
          if (activatable.IOService.IsDiscrete)
          {
            return DiscreteIOActivationTemplate;
          }
          if (activatable.IOService.IsIxranoState)
          {
            return IxranoStateIOActivationTemplate;
          }
        }
      }
      return base.SelectTemplate(item, container);
    }
  }
}
