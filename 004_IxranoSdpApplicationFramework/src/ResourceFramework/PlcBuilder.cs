using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Ixrano.Sdp.ResourceFramework
{
    /// <summary>
    /// A data source kept as one XML file: each element below the root is a record whose tag is
    /// its type, e.g. &lt;PhysicalQuantity Name="Temperature" StandardUnit="C"&gt;&lt;Unit Name="F" Factor="1.8" Offset="32"/&gt;&lt;/PhysicalQuantity&gt;.
    /// </summary>
    internal class PlcBuilder : IPlcBuilder
    {
        private XElement _root;

        public PlcBuilder(string path)
        {
            _root = XDocument.Load(path).Root;
        }

        public IPLC GetPlc(string type, string name)
        {
            XElement element = _root.Elements(type).FirstOrDefault(e => (string)e.Attribute("Name") == name);
            return element == null ? null : new Plc(element);
        }

        public List<IPLC> GetPlcs(string type)
        {
            return _root.Elements(type).Select(e => (IPLC)new Plc(e)).ToList();
        }

        public void Close()
        {
            _root = null;
        }
    }
}
