/*
 * Reads an operational data group from a PLC node. Name, NamePresentation and Description are
 * fetched from its attributes on every access. The index-to-variable map is built once from the
 * node's children in the constructor and reused after that.
 */
namespace Ixrano.Sdp.Ecu.Resource {
    using System.Collections.Generic;

    using Ixrano.Sdp.Ecu.Facade.Resource;
    using Ixrano.Sdp.ResourceFramework;

    public class OperationalDataGroup : OperationalData, IOperationalDataGroup {
        private IDictionary<int, string> _operationalDataVariables;

        private IPLC _plc;

        public OperationalDataGroup(IPLC plc) : base(plc) {
            _plc = plc;
            InitializeVariables();
        }

        private void InitializeVariables() {
            if(_operationalDataVariables != null)
                return;
            _operationalDataVariables = new Dictionary<int, string>();

            foreach(IPLC child in _plc.Children) {
                var variable = string.Empty;
                long? index = 0;
                // For each child, the last variable attribute and the last Index seen win. Index
                // starts at 0, so a child with no Index is stored under 0, and one with no
                // variable attribute maps to an empty string.
                foreach(IGDT attribute in child.Attributes) {
                    if(attribute.Name == "OperationalDataVariable" || attribute.Name == "CompositeOperationalDataVariable")
                        variable = attribute.ToString();
                    else if(attribute.Name == "Index")
                        index = attribute.ToLong();
                }

                // A repeated index keeps its first variable: children (3, "A") and (3, "B") give
                // {3: "A"}.
                if(index.HasValue && !_operationalDataVariables.ContainsKey((int)index)) {
                    _operationalDataVariables.Add((int)index, variable);
                }
            }
        }

        public string Name {
            get { return GetAttributeAsString("Name"); }
        }
        public string NamePresentation {
            get { return GetAttributeAsString("NamePresentation"); }
        }
        public string Description {
            get { return GetAttributeAsString("Description"); }
        }
        public IDictionary<int, string> OperationalDataVariables {
            get {
                InitializeVariables();
                return _operationalDataVariables;
            }
        }
    }
}
