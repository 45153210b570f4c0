/*
 * Reads a property group's name, texts and member property names from its resource node;
 * Description and VisibilityCondition return null when the node lacks them, and Properties is
 * built once and then cached.
 */
using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Ecu.Resource
{
    internal class PropertyGroup : IPropertyGroup
    {
        private IPLC _plc;

        private List<string> _properties;

        public PropertyGroup(IPLC plc)
        {
            _plc = plc;
        }

        public string Name
        {
            // Name and NamePresentation call ToString on the attribute without a null check, so
            // both attributes must exist on every group node.
            get { return _plc.GetAttribute("Name").ToString(); }
        }

        public string NamePresentation
        {
            get { return _plc.GetAttribute("NamePresentation").ToString(); }
        }

        public string Description
        {
            get 
            {
                IGDT description = _plc.GetAttribute("Description");
                if (description != null)
                {
                    return description.ToString();
                }

                return null;
            }
        }

        public string VisibilityCondition
        {
            get 
            {
                IGDT visibilityCondition = _plc.GetAttribute("VisibilityCondition");
                if (visibilityCondition != null)
                {
                    return visibilityCondition.ToString();
                }

                return null;
            }
        }

        public ICollection<string> Properties
        {
            get 
            {
                if(_properties != null)
                {
                    return _properties;
                }

                // Names are collected in fixed order, simple, then combined, then composite, and
                // later calls return this same list instance, so any change a caller makes to it
                // is seen by every caller.
                _properties = new List<string>();
                foreach(IGDT prop in _plc.GetAttributes("SimpleProperty"))
                {
                    _properties.Add(prop.ToString());
                }
                foreach (IGDT prop in _plc.GetAttributes("CombinedProperty"))
                {
                    _properties.Add(prop.ToString());
                }
                foreach (IGDT prop in _plc.GetAttributes("CompositeProperty"))
                {
                    _properties.Add(prop.ToString());
                }

                return _properties;
            }
        }
    }
}
