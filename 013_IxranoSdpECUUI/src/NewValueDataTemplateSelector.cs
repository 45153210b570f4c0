/*
 * Picks the edit template for a property row's new-value cell. NewValueDataTemplateSelector sorts
 * rows into group or placeholder, simple, and composite. NewValueSimpleDataTemplateSelector then
 * picks an editor by parameter type for a simple property. Both return null unless the container
 * is a FrameworkElement and the item is non-null.
 */
namespace Ixrano.Sdp.ECU.UI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Ixrano.Sdp.Ecu.Facade;

    public class NewValueDataTemplateSelector : DataTemplateSelector
    {
        #region Properties

        public DataTemplate SimpleDataTemplate { get; set; }

        public DataTemplate CompositeDataTemplate { get; set; }

        public DataTemplate EmptyPropertyDataTemplate { get; set; }

        #endregion

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;

            if (element != null && item != null)
            {
                Type itemType = item.GetType();

                // This compares only the short type name. Any type named PropertyGroup, or a plain
                // object instance, gets the empty template.
                if (itemType.Name == "PropertyGroup" || itemType.Name == "Object")
                {
                    return this.EmptyPropertyDataTemplate;
                }

                if (item is SimpleProperty)
                {
                    return this.SimpleDataTemplate;
                }

                // Every other non-null item gets the composite template, not only
                // CompositeProperty.
                return this.CompositeDataTemplate;
            }

            return null;
        }
    }

    public class NewValueSimpleDataTemplateSelector : DataTemplateSelector
    {
        #region Properties

        public DataTemplate SdpFpEnumTemplate { get; set; }

        public DataTemplate SdpFpIntFloatTemplate { get; set; }

        public DataTemplate SdpFpExtraEnumTemplate { get; set; }

        public DataTemplate EmptyPropertyDatatemplate { get; set; }

        #endregion

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;

            if (element != null && item != null)
            {
                if (item is SimpleProperty)
                {
                    SimpleProperty simpleData = item as SimpleProperty;

                    // Read-only or invalid parameters get the empty template before their type is
                    // looked at, so they show no editor.
                    if (simpleData.SdpFp.Enterprise.IsReadOnly || simpleData.SdpFp.Enterprise.IsNotValid)
                    {
                        return this.EmptyPropertyDatatemplate;
                    }

                    // NoType and any unlisted type fall through to null, as do items that are not
                    // SimpleProperty.
                    switch (simpleData.SdpFp.Enterprise.Type)
                    {
                        case FpType.Bool:
                        case FpType.Enum:
                            return this.SdpFpEnumTemplate;
                        case FpType.Int:
                        case FpType.Float:
                            return this.SdpFpIntFloatTemplate;
                        case FpType.IntExtraEnum:
                        case FpType.FloatExtraEnum:
                            return this.SdpFpExtraEnumTemplate;
                    }
                }
            }

            return null;
        }
    }
}
