/*
 * Holds the WPF template selectors for property rows. They route each row to a template by its
 * parameter type, or by the item's own type or type name. SimpleDataTemplateSelector picks an
 * editor for one parameter type. The others choose between simple, composite, group and empty
 * layouts for the value, image and unit columns. Several of them match on the short runtime type
 * name, so subclasses do not count as a match.
 */
namespace Ixrano.Sdp.ECU.UI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Ixrano.Sdp.Ecu.Facade;

    public class SimpleDataTemplateSelector : DataTemplateSelector
    {
        #region Properties

        public DataTemplate SdpFpBoolEnumTemplate { get; set; }

        public DataTemplate SdpFpIntTemplate { get; set; }

        public DataTemplate SdpFpFloatTemplate { get; set; }

        public DataTemplate SdpFpIntExtraEnumTemplate { get; set; }

        public DataTemplate SdpFpFloatExtraEnumTemplate { get; set; }

        #endregion

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return null;
            }

            // This is a direct cast, so any non-null item must be a SimpleProperty or the cast
            // throws.
            SimpleProperty simpleProp = (SimpleProperty)item;
            SdpFp sdpFp = simpleProp.SdpFp;
            
            if (sdpFp == null)
            {
                return null;
            }

            switch (sdpFp.Enterprise.Type)
            {
                case FpType.Bool:
                case FpType.Enum:
                    return this.SdpFpBoolEnumTemplate;
                case FpType.Int:
                    return this.SdpFpIntTemplate;
                case FpType.Float:
                    return this.SdpFpFloatTemplate;
                case FpType.IntExtraEnum:
                    return this.SdpFpIntExtraEnumTemplate;
                case FpType.FloatExtraEnum:
                    return this.SdpFpFloatExtraEnumTemplate;
                // For NoType, the empty template is looked up by resource key through the
                // container's resource chain. A container that is not a FrameworkElement, or a
                // resource that is not a DataTemplate, gives null.
                case FpType.NoType:
                    var propertyElement = container as FrameworkElement;
                    return propertyElement == null ? null : propertyElement.FindResource("EmptyPropertyDataTemplateKey") as DataTemplate;
                default:
                    return null;
            }
        }
    }

    public class ValueDataTemplateSelector : DataTemplateSelector
    {
        #region Properties

        public DataTemplate SimpleDataTemplate { get; set; }

        public DataTemplate CompositeDataTemplate { get; set; }

        public DataTemplate EmptyPropertyDataTemplate { get; set; }

        #endregion

        /// <summary>
        /// PropertyGroup is matched with a type test here, so subclasses also get the empty
        /// template. A plain object is matched by name.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item != null)
            {
                if (item is SimpleProperty)
                {
                    return this.SimpleDataTemplate;
                }
                else if (item is PropertyGroup || item.GetType().Name == "Object")
                {
                    return this.EmptyPropertyDataTemplate;
                }

                // Any other non-null item, such as a CompositeProperty, gets the composite
                // template.
                return this.CompositeDataTemplate;
            }

            return null;
        }
    }

    public class PropertyDataTemplateSelector : DataTemplateSelector
    {
        #region Properties

        public DataTemplate PropertyGroupDataTemplate { get; set; }

        public DataTemplate SimplePropertyDataTemplate { get; set; }

        public DataTemplate CompositePropertyDataTemplate { get; set; }

        public DataTemplate EmptyPropertyDataTemplate { get; set; }

        #endregion

        /// <summary>
        /// The match is on the exact runtime type name, so a subclass of any listed type falls to
        /// the empty template. Null also gets the empty template here, not null.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item != null)
            {
                switch (item.GetType().Name)
                {
                    case "SimpleProperty":
                        return this.SimplePropertyDataTemplate;
                    case "CompositeProperty":
                        return this.CompositePropertyDataTemplate;
                    case "PropertyGroup":
                        return this.PropertyGroupDataTemplate;
                    default:
                        return this.EmptyPropertyDataTemplate;
                }
            }

            return this.EmptyPropertyDataTemplate;
        }
    }

    public class ImageDataTemplateSelector : DataTemplateSelector
    {
        #region Properties

        public DataTemplate ImageDataTemplate { get; set; }

        public DataTemplate ImageCompositeDataTemplate { get; set; }

        public DataTemplate EmptyPropertyDataTemplate { get; set; }

        #endregion

        /// <summary>
        /// Groups and plain objects show no image. Composites get their own image template, and
        /// everything else, including simple properties, gets the plain image template.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item != null)
            {
                switch (item.GetType().Name)
                {
                    case "PropertyGroup":
                    case "Object":
                        return this.EmptyPropertyDataTemplate;
                    case "CompositeProperty":
                        return this.ImageCompositeDataTemplate;
                    default:
                        return this.ImageDataTemplate;
                }
            }

            return null;
        }
    }

    public class UnitDataTemplateSelector : DataTemplateSelector
    {
        #region Properties

        public DataTemplate UnitDataTemplate { get; set; }

        public DataTemplate EmptyPropertyDataTemplate { get; set; }

        #endregion

        /// <summary>
        /// Only rows that are not group, object or composite show a unit.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item != null)
            {
                switch (item.GetType().Name)
                {
                    case "PropertyGroup":
                    case "Object":
                    case "CompositeProperty":
                        return this.EmptyPropertyDataTemplate;
                    default:
                        return this.UnitDataTemplate;
                }
            }

            return null;
        }
    }
}
