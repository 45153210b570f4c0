/*
 * Definitions of ECU properties read from a resource node (IPLC): Name is read once in the
 * constructor, and every other attribute is fetched from the node on each access. CombinedProperty
 * also inspects its child nodes at construction to decide whether its value range is continuous
 * and to find a discrete extra value.
 */
using System;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.ResourceFramework;
using Fac = Ixrano.Sdp.Ecu.Facade.Resource;

namespace Ixrano.Sdp.Ecu.Resource
{
    public class Property : Fac.IProperty
    {
        public Property(IPLC plc)
        {
            Plc = plc;
            Name = GetAttributeAsString("Name");
        }

        protected IPLC Plc { get; private set; }

        public string Name { get; private set; }

       
        public string NamePresentation
        {
            // This calls ToString on the attribute directly, without the null-to-empty mapping of
            // GetAttributeAsString.
            get { return Plc.GetAttribute("NamePresentation").ToString(); }
        }

        public string Description
        {
            get { return GetAttributeAsString("Description"); }
        }

        public Fac.PropertyType PropertyType { get; set; }

        public string CategoryCondition
        {
            get { return Plc.GetAttribute("CategoryCondition").ToString(); }
        }

        public string ConditionalDescription
        {
            get
            {
                IGDT ret = Plc.GetAttribute("ConditionalDescription");
                if (ret != null)
                    return ret.ToString();
                else
                    return null;
            }
        }

        protected string GetAttributeAsString(string name)
        {
            IGDT attribute = Plc.GetAttribute(name);
            string value = attribute != null ? attribute.ToString() : null;
            // A missing attribute gives an empty string, never null.
            if (value == null) { value = string.Empty; }
            return value;
        }

        protected bool GetAttributeAsBool(string name)
        {
            IGDT attribute = Plc.GetAttribute(name);
            bool? value = attribute != null ? attribute.ToBool() : null;
            // A missing attribute reads as false.
            if (!value.HasValue) { value = false; }
            return value.Value;
        }

    }

    class CombinedProperty : Property
    {
        public CombinedProperty(IPLC plc) : base(plc)
        {
            // Continuous unless a PropertyRange child has child nodes of its own; that alone makes
            // it discrete, even if none of them is a DiscreteValue.
            this.IsContinuous = true;
            var children = plc.Children;
            if (children != null && children.Count != 0)
            {
                foreach (var child in children)
                {
                    if (child.Type == "PropertyRange")
                    {
                        if(child.Children != null)
                        {
                            this.IsContinuous = false;
                            foreach (var descVal in child.Children)
                            {
                                if (descVal.Type == "DiscreteValue")
                                {
                                    // When several DiscreteValue nodes exist, the last one wins.
                                    this.ExtraValue = new DiscreteValue(descVal);
                                }
                            }
                        }
                    }
                }
            }
        }

        public bool IsContinuous { get; private set; }

        /// <summary>
        /// If this property is not continuos this value might have a value
        /// which should be choosed
        /// </summary>
        public DiscreteValue ExtraValue { get; private set; }
        /// <summary>
        /// The property's physical quantity.
        /// </summary>
        public string PhysicalQuantity
        {
            get { return GetAttributeAsString("PhysicalQuantity"); }
        }

        /// <summary>
        /// The function parameter in the EC, zero if calculated parameter.
        /// </summary>
        public string FunctionParameter
        {
            get { return GetAttributeAsString("FunctionParameter"); }
        }

        /// <summary>
        /// To use a adjustment guide for this property or not.
        /// </summary>
        public string UseAdjustmentGuide
        {
            get { return GetAttributeAsString("UseAdjustmentGuide"); }
        }
    }
}
