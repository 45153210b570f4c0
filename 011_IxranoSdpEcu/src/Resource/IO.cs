/*
 * Describes an input/output signal that is either read lazily from an IPLC node or built directly
 * from supplied strings. Each text property fetches its attribute from the node only while its
 * cached field is null or empty, then keeps the attribute's string form; setters overwrite the
 * cache. The service list is built once from the node's IOService children.
 */
using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Ecu.Resource
{
    public class IO : IIO
    {
        /// <summary>
        /// This field is null for instances built from strings, which is what the null checks in
        /// every getter guard against.
        /// </summary>
        IPLC _plc;
        string _name;
        string _namePresentation;
        string _scommId;
        string _type;
        string _physicalQuantity;
        ICollection<IIOService> _ioServiceList;

        public IO(IPLC plc)
        {
            _plc = plc;
        }

        /// <summary>
        /// No node is kept, so the getters return only what was assigned here or through the
        /// setters, and IOServiceList stays null until it is set.
        /// </summary>
        public IO(string name, string scommId, string namePresentation, string type, string physicalQuantity)
        {
            Name = name;
            ScommId = scommId;
            NamePresentation = namePresentation;
            Type = type;
            PhysicalQuantity = physicalQuantity;
        }

        public string Name
        {
            get
            {
                // If the node has no Name attribute, or its text is empty, the field stays empty
                // and the node is queried again on the next read. Assigning null or empty likewise
                // makes the getter fall back to the node.
                if (string.IsNullOrEmpty(_name) && _plc != null)
                {
                    var atribute = _plc.GetAttribute("Name");
                    if (atribute != null)
                    {
                        _name = atribute.ToString();
                    }
                }
                return _name;
            }
            set
            {
                _name = value; ;
            }
        }

        public string ScommId
        {
            get
            {
                if (string.IsNullOrEmpty(_scommId) && _plc != null)
                {
                    var atribute = _plc.GetAttribute("ScommId");
                    if (atribute != null)
                    {
                        _scommId = atribute.ToString();
                    }
                }
                return _scommId;
            }
            set
            {
                _scommId = value;
            }
        }

        public string NamePresentation
        {
            get
            {
                if (string.IsNullOrEmpty(_namePresentation) && _plc != null)
                {
                    var atribute = _plc.GetAttribute("NamePresentation");
                    if (atribute != null)
                    {
                        _namePresentation = atribute.ToString();
                    }
                }
                return _namePresentation;
            }
            set
            {
                _namePresentation = value;
            }
        }

        public string Type
        {
            get
            {
                if (string.IsNullOrEmpty(_type) && _plc != null)
                {
                    var atribute = _plc.GetAttribute("Type");
                    if (atribute != null)
                    {
                        _type = atribute.ToString();
                    }
                }
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public string PhysicalQuantity
        {
            get
            {
                if (string.IsNullOrEmpty(_physicalQuantity) && _plc != null)
                {
                    var atribute = _plc.GetAttribute("PhysicalQuantity");
                    if (atribute != null)
                    {
                        _physicalQuantity = atribute.ToString();
                    }
                }
                return _physicalQuantity;
            }
            set
            {
                _physicalQuantity = value;
            }
        }

        public ICollection<IIOService> IOServiceList
        {
            get
            {
                // Unlike the text getters, the list is cached even when no child is an IOService,
                // so an empty list is built only once. A list assigned through the setter is
                // returned as is and is never merged with the node's children.
                if (_ioServiceList == null && _plc != null)
                {
                    _ioServiceList = new List<IIOService>();
                    foreach (var pLCs in _plc.Children)
                    {
                        if (pLCs.Type == "IOService")
                        {
                            // Each IOService child node is wrapped in a new IOService, keeping the
                            // order in which Children lists them.
                            _ioServiceList.Add(new IOService(pLCs));
                        }
                    }
                }
                return _ioServiceList;
            }
            set
            {
                _ioServiceList = value;
            }
        }
    }
}
