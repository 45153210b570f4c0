/*
 * Pairs a resource property group with the property objects held in PropertiesInfo. Properties is
 * built on first read by looking up each name listed in Resource.Properties and keeping only those
 * found, in the resource's order, and the list is then cached.
 */
namespace Ixrano.Sdp.Ecu.Enterprise {
    using System.Collections.Generic;

    using Ixrano.Sdp.Ecu.Facade;

    public class PropertyGroup : Facade.IPropertyGroup {
        private readonly PropertiesInfo _propertiesInfo;

        private ICollection<IProperty> _properties;

        public Facade.Resource.IPropertyGroup Resource { get; set; }
        public ICollection<IProperty> Properties {
            get {
                if(_properties == null) {
                    _properties = new List<IProperty>();
                    IProperty Property;

                    foreach(var prop in Resource.Properties) {
                        if(_propertiesInfo.Properties.TryGetValue(prop, out Property)) {
                            _properties.Add(Property);
                        }
                    }
                }
                return _properties;
            }
        }
        /// <summary>
        /// Reading this forces the first build, so Resource must already be set.
        /// </summary>
        public bool HasProperties {
            get { return Properties.Count > 0; }
        }

        internal PropertyGroup(PropertiesInfo propertiesInfo) {
            _propertiesInfo = propertiesInfo;
        }

        public override string ToString() {
            return Resource.NamePresentation;
        }
    }
}
