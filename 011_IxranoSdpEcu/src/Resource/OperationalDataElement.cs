using System.Diagnostics.CodeAnalysis;
using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Ecu.Resource
{
    public class OperationalDataElement : IOperationalDataElement
    {
        private IPLC _plc;
        /// <summary>
        /// -1 means not set explicitly. In that case VectorIndex reads the attribute from the PLC
        /// object on every access.
        /// </summary>
        private int _vectorIndex = -1;

        /// <summary>
        /// Initializes a new instance of the OperationalDataElement class.
        /// </summary>
        /// <param name="plc">The PLC object.</param>
        public OperationalDataElement(IPLC plc)
        {
            this._plc = plc;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get
            {
                return GetAttributeAsString("Name");
            }
        }

        /// <summary>
        /// Gets the name presentation.
        /// </summary>
        public string NamePresentation
        {
            get
            {
                return GetAttributeAsString("NamePresentation");
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string Description
        {
            get
            {
                return GetAttributeAsString("Description");
            }
        }

        /// <summary>
        /// Gets the physical quantity.
        /// </summary>
        public string PhysicalQuantity
        {
            get
            {
                return GetAttributeAsString("PhysicalQuantity");
            }
        }

        /// <summary>
        /// Gets the individual information element identification. If VectorIndex is not set explicitly
        /// it gets the VectorIndex attribute from the PLC framework.
        /// </summary>
        public int VectorIndex
        {
            get
            {
                if (this._vectorIndex != -1)
                {
                    return this._vectorIndex;
                }

                int vectorIndex = 0;
                this._plc.GetAttribute("VectorIndex", out vectorIndex);
                return vectorIndex;
            }

            protected set
            {
                this._vectorIndex = value;
            }
        }

        /// <summary>
        /// Attributes are read on each access and not cached.
        /// </summary>
        private string GetAttributeAsString(string name)
        {
            string attribute = string.Empty;
            this._plc.GetAttribute(name, out attribute);
            return attribute;
        }
    }
}
