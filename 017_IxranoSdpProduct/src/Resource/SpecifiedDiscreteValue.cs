using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Product.Resource
{
    // Resource class of a disrete value for discrte local rebuild properties
    public class SpecifiedDiscreteValue : ResourceObjectBase
    {
        public SpecifiedDiscreteValue(IPLC plc) : base(plc)
        {
        }

        public string Name
        {
            get { return GetAttributeAsString("Name"); }
        }

        public string NamePresentation
        {
            get { return GetAttributeAsString("NamePresentation"); }
        }
    }
}
