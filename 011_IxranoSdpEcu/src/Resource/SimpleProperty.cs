using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Ecu.Resource
{
    /// <summary>
    /// Simple property that represents a discrete value
    /// </summary>
    //<Property MetaId="4" PhysicalQuantity="Current" FunctionParameter="PRG Temperature" ScommId="-12204" Name="105" SopsId="5ece78b5-6b8f-4c38-b35d-ba14dbeb3e6e" Orientation="V" NamePresentation="PRG Temperature" Access="RW" />
    /// <Discrete MetaId="148" ScommId="-12204" Name="105" SopsId="ef5b5c42-866c-4b2c-b7ed-182513633ebc" NamePresentation="105">
    ///     <DiscreteValue Name="On" />
    ///     <DiscreteValue Name="Off" />
    /// <Discrete/>  
    ///   or
    /// <Range>
    ///  <PropertyRange LogScaling="0" ScommId="-12204" Name="105" SopsId="b097e636-21ac-4e35-88d4-d9f21e73ec02">
    ///     <DiscretizedValue TickTime="1" QualifierValue="3" Value="Off" />
    ///     <ContinousValue MinValue="0" MaxValue="65530" />
    ///  </PropertyRange>
    /// </Range>
    internal class SimpleProperty : Property
    {
        private List<IDiscreteValue> _discreteValueList;
        private IPLC _discreteValuesPLC;

        public ICollection<IDiscreteValue> DiscreteValues
        {
            get
            {
                // The list is built once on first access and cached; later changes to the children
                // are not picked up.
                if (_discreteValueList != null) return _discreteValueList;

                _discreteValueList = new List<IDiscreteValue>();
                if (_discreteValuesPLC == null) return _discreteValueList;
                // Only DiscreteValue children are taken; other child types under the range node
                // are skipped.
                foreach (IPLC plc in _discreteValuesPLC.Children)
                {
                    if (plc.Type != "DiscreteValue")
                        continue;

                    var value = new DiscreteValue(plc);
                    _discreteValueList.Add(value);
                }
                return _discreteValueList;
            }
        }

        public SimpleProperty(IPLC plc) : base(plc)
        {
            var pLCs = plc.Children;
            // A property with no children has no range description and is treated as continuous.
            if (pLCs == null || pLCs.Count == 0)
            {
                IsContinuous = true;
                return;
            }

            // If several PropertyRange children exist, the last one with children wins.
            foreach (var child in pLCs)
            {
                if (child.Type == "PropertyRange" && child.Children != null)
                {
                    _discreteValuesPLC = child;
                    IsContinuous = false;
                }
            }
        }

        /// <summary>
        /// Returns true iff this SimpleProperty is of type "continuous"
        /// </summary>
        public bool IsContinuous { get; private set; }

        public string FunctionParameter
        {
            get { return GetAttributeAsString("FunctionParameter"); }
        }

        public string PhysicalQuantity
        {
            get { return GetAttributeAsString("PhysicalQuantity"); }
        }
    }
}
