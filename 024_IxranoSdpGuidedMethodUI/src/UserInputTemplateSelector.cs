/*
 * Picks the input template for a user input from its InputType string and its size.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Ixrano.Sdp.GuidedMethod.User;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public class UserInputTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NumericUpDownTemplate { get; set; }

        public DataTemplate CombinationLockTemplate { get; set; }

        public DataTemplate ComboBoxTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            try
            {
                UserInput input = item as UserInput;
                // InputType is compared ignoring case, so "continuousvalue" also matches.
                // Continuous inputs with InputSize above 1, e.g. 4, get the combination lock; a
                // size of 1 or less gets the numeric up-down.
                if (0 == string.Compare("ContinuousValue", input.InputType, true))
                {
                    return input.InputSize > 1 ? CombinationLockTemplate: NumericUpDownTemplate;
                }
                else if (0 == string.Compare("DiscreteValue", input.InputType, true))
                {
                    return ComboBoxTemplate;
                }
                else
                {
                    return base.SelectTemplate(item, container);
                }
                
            }
            catch (Exception)
            {
                // A null or non-UserInput item leaves input null, and the exception that follows
                // lands here, handing the item to the base selector.
                return base.SelectTemplate(item, container);
            }
        }
    }
}
