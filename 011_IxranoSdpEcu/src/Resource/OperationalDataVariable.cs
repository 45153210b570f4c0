namespace Ixrano.Sdp.Ecu.Resource
{
    #region Using directives

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Ecu.Facade.Resource;
    using ResourceFramework;

    #endregion

    /// <summary>
    /// Inherits from OperationalData and implements IOperationalDataVariable
    /// </summary>
    public class OperationalDataVariable : OperationalData, IOperationalDataVariable
    {
        /// <summary>
        /// Resource file holding all information.
        /// </summary>
        private readonly IPLC _plc;

        /// <summary>
        /// Reference to the vector elements container to store all data elements associated with the variable.
        /// </summary>
        private ICollection<IOperationalDataElement> _vectorElements;

        /// <summary>
        /// Reference to the breakpoints container to store all data elements associated with the variable.
        /// </summary>
        private List<IBreakpoint> _breakpoints;

        /// <summary>
        /// Holds the operational data variable type.
        /// </summary>
        private readonly OperationalDataVariableType _type;

        /// <summary>
        /// The variable name.
        /// </summary>
        private string _name;

        /// <summary>
        /// Holds the name presentation.
        /// </summary>
        private string _namePresentation;
        
        /// <summary>
        /// Holds the physical quantity.
        /// </summary>
        private readonly string _physicalQuantity;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="plc">The IPLC resource to load the information from (cannot be own resource below PLC) never null</param>
        public OperationalDataVariable(IPLC plc)
            : base(plc)
        {
            _plc = plc;

            foreach (IPLC child in plc.Children)
            {
                // The first ComputedElement child found makes the variable composite; otherwise
                // _type keeps its default value.
                if (child.Type == "ComputedElement")
                {
                    // If computed elements are attached this is a composite variable.
                    _type = OperationalDataVariableType.Composite;
                    break;
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="element">The IPLC resource to load the information from (cannot be own resource below PLC) never null</param>
        /// <param name="parent">The parent resource, never null</param>
        public OperationalDataVariable(IPLC element, IPLC parent)
            : base(element)
        {
            // A variable built from a single element is always composite and has exactly one
            // computed element and no breakpoints.
            _type = OperationalDataVariableType.Composite;
            if (element.Type == "ComputedElement")
            {
                // For a computed element the physical quantity is taken from the parent, since the
                // element itself does not declare one.
                _physicalQuantity = parent.GetAttribute("PhysicalQuantity").ToString();
            }

            _vectorElements =  new List<IOperationalDataElement>()
                {
                    new ComputedElement(element)
                    {
                        ParentName = parent.GetAttribute("Name").ToString()
                    }
                };

            _breakpoints = new List<IBreakpoint>();
        }

        /// {@inheritDoc}
        public string Name
        {
            get
            {
                // An empty or missing name is read again on every call, because only a non-empty
                // value counts as cached.
                if (string.IsNullOrEmpty(_name))
                {
                    _name = GetAttributeAsString("Name");
                }

                return _name;
            }
        }

        /// <summary>
        /// Returns the ScommId if it exists, otherwise the name
        /// </summary>
        public string ScommId
        {
            get
            {
                // Not cached, so every call reads the attribute again.
                string scommId = GetAttributeAsString("ScommId");

                if (string.IsNullOrEmpty(scommId))
                {
                    return Name;
                }

                return scommId;
            }
        }

        /// {@inheritDoc}
        public string NamePresentation
        {
            get
            {
                if (string.IsNullOrEmpty(_namePresentation))
                {
                    _namePresentation = GetAttributeAsString("NamePresentation");
                }

                return _namePresentation;
            }
        }

        /// {@inheritDoc}
        public string Description
        {
            get
            {
                return GetAttributeAsString("Description");
            }
        }

        /// {@inheritDoc}
        public int VectorSize
        {
            get
            {
                return GetAttributeAsInt("VectorSize");
            }
        }

        /// {@inheritDoc}
        public OperationalDataVariableType Type
        {
            get
            {
                return _type;
            }
        }

        /// {@inheritDoc}
        public string PhysicalQuantity
        {
            get 
            {
                // A physical quantity taken from the parent wins over the variable's own
                // attribute; the attribute is read only when none was inherited.
                if (string.IsNullOrEmpty(_physicalQuantity))
                {
                    return GetAttributeAsString("PhysicalQuantity");   
                }
                
                return _physicalQuantity;
            }
        }

        /// {@inheritDoc}
        public ICollection<IOperationalDataElement> VectorElements
        {
            get
            {
                if (_vectorElements != null)
                {
                    return _vectorElements;
                }

                _vectorElements = new Collection<IOperationalDataElement>();

                List<IPLC> children = _plc.Children;

                foreach (IPLC child in children)
                {
                    if (child.Type == "VectorElement")
                    {
                        _vectorElements.Add(new VectorElement(child));
                    }
                    else if (child.Type == "ComputedElement")
                    {
                        _vectorElements.Add(new ComputedElement(child));
                    }
                }

                // Non-composite variables with a VectorSize also get one element per index, added
                // after any explicit children, so both kinds can be present together.
                if (Type != OperationalDataVariableType.Composite)
                {
                    if (VectorSize != 0)
                    {
                        // VectorSize is read from the attribute again on every pass through the
                        // loop.
                        for (int i = 0; i < VectorSize; i++)
                        {
                            _vectorElements.Add(new VectorElement(_plc, i));
                        }
                    }
                }

                return _vectorElements;
            }
        }

        /// {@inheritDoc}
        public List<IBreakpoint> Breakpoints
        {
            get
            {
                if (_breakpoints != null)
                {
                    return _breakpoints;
                }

                // Built lazily on the first call; the breakpoints then stay fixed for the lifetime
                // of the instance.
                _breakpoints = new List<IBreakpoint>();

                List<IPLC> children = _plc.Children;

                foreach (IPLC child in children)
                {
                    if (child.Type == "Breakpoint")
                    {
                        _breakpoints.Add(new Breakpoint(child));
                    }
                }

                return _breakpoints;
            }
        }
    }
}
