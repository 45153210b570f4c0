/*
 * Describes one diagnostic server from its resource node. Scalar attributes are read from the node
 * on first access and cached in nullable or null-checked fields, and setters can overwrite them.
 * Properties, property groups, IOs and operational data variables are built in bulk from lists
 * that the Manager singleton returns for the server's Name. Each list has its own flag, so the
 * build runs once until a Clear method resets it. Attributes tied to the diagnostic protocol come
 * from a second node, which InitializeServerDiagnosticProtocol fetches and keeps. Every list
 * lookup goes through Name, so Name must resolve before any collection is touched.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.ResourceFramework;
using Ixrano.Sdp.Scomm.Resource;

namespace Ixrano.Sdp.Ecu.Resource
{
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
    internal class Server : IServer
    {
        private readonly IPLC _plc;
        private IPLC _plcSDP;
        private Dictionary<int, ExternalErrorCode> _systemErrorCodes;
        private bool _isPropertiesInitialized;
        private bool _isIoInitialized;
        private bool _isVariablesInitialized;
        /// <summary>
        /// These fields cache attributes, with null meaning not read yet. A value given through a
        /// setter is kept until it is set back to null, after which the getter reads the node
        /// again.
        /// </summary>
        private string _name;
        private string _namePresentation;
        private string _idPresentation;
        private long? _canAddress;
        private string _componentRef;
        private string _purpose;
        private bool? _isEolProgrammed;
        private bool? _needsCalibration;
        private bool? _hasFreezeFrames;

        private Dictionary<string, IProperty> _properties = new Dictionary<string, IProperty>();

        private List<Facade.Resource.IPropertyGroup> _propertyGroup = new List<Facade.Resource.IPropertyGroup>();

        private Dictionary<string, IIO> _ios = new Dictionary<string, IIO>();

        private Dictionary<string, IOperationalDataVariable> _operationalDataVariables = new Dictionary<string, IOperationalDataVariable>();

        private List<IOperationalDataGroup> _operationalDataVariablesGroups = new List<IOperationalDataGroup>();

        /// <summary>
        /// A server built from a name alone has no node, so any cached attribute left unset through
        /// its setter fails when its getter falls back to _plc.
        /// </summary>
        public Server(string serverName)
        {
            Name = serverName;
        }

        public Server(IPLC plc)
        {
            _plc = plc;
        }

        public string Name
        {
            get
            {
                if (_name == null)
                    _name = _plc.GetAttribute("ServerDiagnosticProtocol").ToString();

                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string NamePresentation
        {
            get
            {
                if (_namePresentation == null)
                    _namePresentation = _plc.GetAttribute("NamePresentation").ToString();

                return _namePresentation;
            }
            set
            {
                _namePresentation = value;
            }
        }

        public string IdPresentation
        {
            get
            {
                if (_idPresentation == null)
                    _idPresentation = _plc.GetAttribute("IdPresentation").ToString();

                return _idPresentation;
            }
            set
            {
                _idPresentation = value;
            }
        }

        public long CanAddress
        {
            get
            {
                if (!_canAddress.HasValue)
                    _canAddress = Convert.ToInt32(_plc.GetAttribute("CANAddress").ToString(), 16);

                return _canAddress.Value;
            }
            set
            {
               _canAddress = value;
            }
        }

        public string ComponentRef
        {
            get
            {
                if (_componentRef == null)
                    _componentRef = _plc.GetAttribute("Component").ToString();

                return _componentRef;
            }
            set
            {
                _componentRef = value;
            }
        }

        public bool IsEolProgrammed
        {
            get
            {
                if (!_isEolProgrammed.HasValue)
                {
                    // isProgrammed starts as true before it is passed by reference, so true is
                    // what gets cached if the call does not assign it.
                    Boolean isProgrammed = true;
                    InitializeServerDiagnosticProtocol();
                    _plcSDP.GetAttribute("IsEOLProgrammed", ref isProgrammed);
                    _isEolProgrammed = isProgrammed;
                }
                
                return _isEolProgrammed.Value;
            }
        }

        public string Purpose
        {
            get
            {
                if (_purpose == null)
                {
                    // A missing Purpose is cached as an empty string, so the node is read only
                    // once even when the attribute is absent.
                    IGDT purpose = _plc.GetAttribute("Purpose");
                    if (purpose != null)
                    {
                        _purpose = purpose.ToString();
                    }
                    else
                    {
                        _purpose = "";
                    }
                }

                return _purpose;
            }
            set
            {
                _purpose = value;
            }
        }

        public bool NeedsCalibration
        {
            get
            {
                if (_needsCalibration == null)
                {
                    // The protocol node must be loaded first, because NeedsCalibration and
                    // HasFreezeFrames are read from it and not from the server's own node.
                    InitializeServerDiagnosticProtocol();
                    _needsCalibration = _plcSDP.GetAttribute("NeedsCalibration").ToBool();
                }

                return _needsCalibration.Value;
            }
            set
            {
                _needsCalibration = value;
            }
        }

        public bool HasFreezeFrames
        {
            get
            {
                if (_hasFreezeFrames == null)
                {
                    InitializeServerDiagnosticProtocol();
                    _hasFreezeFrames = _plcSDP.GetAttribute("hasFreezeFrame").ToBool();
                }

                return _hasFreezeFrames.Value;
            }
            set
            {
                _hasFreezeFrames = value;
            }
        }

        public Dictionary<int, ExternalErrorCode> SystemErrorCodes
        {
            get
            {
                if (null != _systemErrorCodes)
                {
                    return _systemErrorCodes;
                }

                // Error codes come from a list that the protocol node names by reference, and the
                // Manager resolves that reference to the list node.
                InitializeServerDiagnosticProtocol();

                string errorCodeRef = _plcSDP.GetAttribute("SystemErrorCodes").ToString();
                IPLC errorCodes = Manager.Instance.GetSystemErrorCode(errorCodeRef);

                _systemErrorCodes = new Dictionary<int, ExternalErrorCode>();
                IGDT isEcuSpecificAttr;

                foreach (IPLC errorCode in errorCodes.Children)
                {
                    isEcuSpecificAttr = errorCode.GetAttribute("isECUSpecific");
                    // Codes marked isECUSpecific are left out; a code without that attribute
                    // counts as general and is kept.
                    if (isEcuSpecificAttr != null
                        && isEcuSpecificAttr.ToBool() == true)
                    {
                        // Skip ECU spec error codes.
                        continue;
                    }

                    ExternalErrorCode extErrCode = ResourceManager.Instance.CreateExternalErrorCode(errorCode);
                    // Entries are keyed by the code's Name, and Add throws ArgumentException if
                    // two general codes share one.
                    _systemErrorCodes.Add(extErrCode.Name, extErrCode);
                }

                return _systemErrorCodes;
            }
        }

        public Dictionary<string, IIO> Ios
        {
            get
            {
                InitializeIos();
                return _ios;
            }
        }

        private void InitializeIos()
        {
            // This runs once per instance, because nothing in this class resets _isIoInitialized.
            if (_isIoInitialized)
            {
                return;
            }

            IPLC ios = Manager.Instance.GetIoList(Name);

            _ios = new Dictionary<string, IIO>();
 
            foreach (IPLC plc in ios.Children)
            {
                IO io = new IO(plc);
                // IOs are keyed by ScommId through the indexer, so a repeated ScommId keeps the
                // last IO instead of throwing.
                _ios[io.ScommId] = io;
            }

            _isIoInitialized = true;
        }

        public ICollection<IProperty> Properties
        {
            get
            {
                InitializeProperties();

                // Values is a live view of the dictionary, so a collection returned here becomes
                // empty when ClearProperties clears the dictionary.
                return _properties.Values;
            }
        }

        /// <summary>
        /// Exposes the dictionary itself, so internal code can look properties up by name and
        /// change the cached set.
        /// </summary>
        internal IDictionary<string, IProperty> AllProperties
        {
            get
            {
                InitializeProperties();

                return _properties;
            }
        }


        public ICollection<Facade.Resource.IPropertyGroup> PropertGroups
        {
            get
            {
                InitializeProperties();

                return _propertyGroup;
            }
        }

        public IProperty GetProperty(string propertyName)
        {
            InitializeProperties();

            IProperty property = null;
            // TryGetValue leaves property null for an unknown name, so a miss returns null rather
            // than throwing.
            _properties.TryGetValue(propertyName, out property);

            return property;
        }

        public void ClearProperties()
        {
            // Resetting the flag makes the next property access rebuild both properties and groups
            // from the Manager; the old group list stays in place until then.
            if (_properties != null)
                _properties.Clear();
            _properties = null;
            _isPropertiesInitialized = false;
        }


        private void InitializeProperties()
        {
            if (_isPropertiesInitialized)
            {
                return;
            }

            IPLC propertyList = Manager.Instance.GetPropertyList(Name);

            // Both collections are replaced here, so a group list returned before the rebuild is
            // not updated by it.
            _properties = new Dictionary<string, IProperty>();
            _propertyGroup = new List<Facade.Resource.IPropertyGroup>();
   
            foreach (IPLC property in propertyList.Children)
            {
                // Each child's type picks its wrapper and PropertyType. Add throws on a repeated
                // Name, and a child of any other type throws ArgumentNullException; either way the
                // flag stays unset, so the next access starts over.
                switch (property.Type)
                {
                    case "SimpleProperty":
                        SimpleProperty simpleProperty = new SimpleProperty(property);
                        simpleProperty.PropertyType = PropertyType.Simple;
                        _properties.Add(simpleProperty.Name, simpleProperty);
                        break;

                    case "CombinedProperty":
                        CombinedProperty combinedProperty = new CombinedProperty(property);
                        combinedProperty.PropertyType = PropertyType.Combined;
                        _properties.Add(combinedProperty.Name, combinedProperty);
                        break;

                    case "CompositeProperty":
                        CompositeProperty compositeProperty = new CompositeProperty(property);
                        compositeProperty.PropertyType = PropertyType.Composite;
                        _properties.Add(compositeProperty.Name, compositeProperty);
                        break;

                    case "PropertyGroup":
                        _propertyGroup.Add(new PropertyGroup(property));
                        break;

                    default:
                        throw new ArgumentNullException();
                }
            }

            _isPropertiesInitialized = true;
        }

        public ICollection<IOperationalDataVariable> OperationalDataVariables
        {
            get
            {
                InitializeOperationalDataVariables();

                return _operationalDataVariables.Values;
            }
        }

        public ICollection<IOperationalDataGroup> OperationalDataGroups
        {
            get 
            {
                InitializeOperationalDataVariables();

                return _operationalDataVariablesGroups;
            }
        }

        public void ClearVariables()
        {
            // As with ClearProperties, this forces a rebuild on the next access, and the group
            // list is kept until then.
            if (_operationalDataVariables != null)
                _operationalDataVariables.Clear();
            _operationalDataVariables = null;
            _isVariablesInitialized = false;
        }


        public IOperationalDataVariable GetOperationalDataVariable(string variableName)
        {
            InitializeOperationalDataVariables();

            IOperationalDataVariable variable = null;
            // Variables are found by ScommId and their vector and computed elements by Name,
            // because both share this dictionary; a miss returns null.
            _operationalDataVariables.TryGetValue(variableName, out variable);
            
            return variable;
        }

        private void InitializeOperationalDataVariables()
        {
            if (_isVariablesInitialized)
            {
                return;
            }

            IPLC variableList = Manager.Instance.GetOperationalDataVariableList(Name);

            _operationalDataVariables = new Dictionary<string, IOperationalDataVariable>();
            _operationalDataVariablesGroups = new List<IOperationalDataGroup>();

            // A null list leaves both collections empty and the flag unset, so the Manager is
            // asked again on every later access.
            if (variableList != null)
            {
                foreach (IPLC operationalDataVariable in variableList.Children)
                {
                    switch (operationalDataVariable.Type)
                    {
                        case "CompositeOperationalDataVariable":
                        case "OperationalDataVariable":
                            OperationalDataVariable variable = new OperationalDataVariable(operationalDataVariable);

                            // Top-level variables are keyed by ScommId, and Add throws on a
                            // repeat. The element entries below are keyed by Name and are skipped
                            // when the name is empty or already present.
                            _operationalDataVariables.Add(variable.ScommId, variable);

                            // Special Handling - Put elements with NPs in the dictionary
                            foreach (IPLC element in operationalDataVariable.Children)
                            {
                                // Only VectorElement and ComputedElement children become entries,
                                // and each is built together with its parent node.
                                if (element.Type == "VectorElement" || element.Type == "ComputedElement")
                                {
                                    OperationalDataVariable elementVariable = new OperationalDataVariable(element, operationalDataVariable);
                                    if (!String.IsNullOrEmpty(elementVariable.Name) && !_operationalDataVariables.ContainsKey(elementVariable.Name))
                                    {
                                        _operationalDataVariables.Add(elementVariable.Name, elementVariable);
                                    }
                                }
                            }
                            break;

                        case "OperationalDataGroup":
                            _operationalDataVariablesGroups.Add(new OperationalDataGroup(operationalDataVariable));
                            break;
                        default:
                            // Any other child type throws and leaves the flag unset, so the next
                            // access rebuilds from scratch.
                            throw new ArgumentNullException();
                    }
                }

                _isVariablesInitialized = true;
            }
        }

        private void InitializeServerDiagnosticProtocol()
        {
            // The protocol node is fetched once; while the Manager returns null, each call asks
            // again.
            if (null != _plcSDP)
            {
                return;
            }

            _plcSDP = Manager.Instance.GetServerDiagnosticProtocol(Name);
        }
    }
}
