/*
 * Base for resource objects backed by one IPLC node. Attribute reads start at string.Empty or 0,
 * which is what is returned unless GetAttribute assigns the ref argument.
 */
namespace Ixrano.Sdp.Ecu.Resource {
    using Ixrano.Sdp.ResourceFramework;

    public abstract class OperationalData {
        private IPLC _plc;

        protected OperationalData(IPLC plc) {
            _plc = plc;
        }

        protected string GetAttributeAsString(string name) {
            string att = string.Empty;
            _plc.GetAttribute(name, ref att);
            return att;
        }

        protected int GetAttributeAsInt(string name) {
            int att = 0;
            _plc.GetAttribute(name, ref att);
            return att;
        }
    }
}
