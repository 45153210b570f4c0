/*
 * Wraps one XML element as a record without copying it: Children, Attributes and the lookups read
 * the element again on each call and build new Plc and Gdt objects, so they return fresh lists
 * each time. The typed GetAttribute overloads all take the first match of GetAttributes and parse
 * its text.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Ixrano.Sdp.ResourceFramework
{
    /// <summary>
    /// A record read from an XML element: its XML attributes, and &lt;Attribute Name="..." Value="..."/&gt;
    /// children for names that repeat, are its attributes; its other child elements are its children.
    /// </summary>
    internal class Plc : IPLC
    {
        private const string AttributeTag = "Attribute";
        private readonly XElement _element;

        public Plc(XElement element)
        {
            _element = element;
        }

        public string Type
        {
            get { return _element.Name.LocalName; }
        }

        public List<IPLC> Children
        {
            // Compares against an unqualified name, so only child elements named Attribute without
            // a namespace are left out of the children.
            get { return _element.Elements().Where(e => e.Name != AttributeTag).Select(e => (IPLC)new Plc(e)).ToList(); }
        }

        public IEnumerable<IGDT> Attributes
        {
            get
            {
                // XML attributes come first and the Attribute child elements after them, so
                // GetAttribute finds an XML attribute before a child of the same name; a child
                // without Name gets a null name, and one without Value gets an empty value.
                return _element.Attributes().Select(a => (IGDT)new Gdt(a.Name.LocalName, a.Value))
                    .Concat(_element.Elements(AttributeTag).Select(e => (IGDT)new Gdt((string)e.Attribute("Name"), (string)e.Attribute("Value"))))
                    .ToList();
            }
        }

        public IGDT GetAttribute(string name)
        {
            return GetAttributes(name).FirstOrDefault();
        }

        public IEnumerable<IGDT> GetAttributes(string name)
        {
            return Attributes.Where(a => a.Name == name).ToList();
        }

        public bool GetAttribute(string name, ref string value)
        {
            IGDT attribute = GetAttribute(name);
            if (attribute == null) return false;
            value = attribute.ToString();
            return true;
        }

        public bool GetAttribute(string name, ref double value)
        {
            IGDT attribute = GetAttribute(name);
            double? read = attribute == null ? null : attribute.ToDouble();
            if (!read.HasValue) return false;
            value = read.Value;
            return true;
        }

        public bool GetAttribute(string name, ref int value)
        {
            IGDT attribute = GetAttribute(name);
            int read;
            // Parses straight to int rather than going through ToLong, so text beyond the int
            // range, e.g. "3000000000", returns false and leaves value unchanged.
            if (attribute == null || !int.TryParse(attribute.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out read)) return false;
            value = read;
            return true;
        }

        public bool GetAttribute(string name, ref bool value)
        {
            IGDT attribute = GetAttribute(name);
            bool? read = attribute == null ? null : attribute.ToBool();
            if (!read.HasValue) return false;
            value = read.Value;
            return true;
        }
    }
}
