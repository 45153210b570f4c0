/*
 * Picks the template for a variable presentation by how many variables it holds, and uses the base
 * selector for any other item.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Ixrano.Sdp.GuidedMethod.User;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public class VariablePresentationTemplateSelector: DataTemplateSelector
    {
        public DataTemplate SingleVariablePresentationTemplate
        {
            get;
            set;
        }

        public DataTemplate MultiVariablePresentationTemplate
        {
            get;
            set;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            VariablePresentation variablePresentation = item as VariablePresentation;

            if (variablePresentation != null)
            {
                // Zero or one variable uses the single template, and two or more use the multi
                // template. Both templates are plain properties that stay null until set.
                if (variablePresentation.Variables.Count <= 1)
                {
                    return this.SingleVariablePresentationTemplate;
                }
                else
                {
                    return this.MultiVariablePresentationTemplate;
                }
            }
            else
            {
                return base.SelectTemplate(item, container);
            }
        }
    }
}
