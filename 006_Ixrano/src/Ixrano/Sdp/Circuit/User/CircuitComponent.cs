/*
 * Models one diagram element (an ECU, connector or plain component) with its name, label, layout
 * rectangles and two pin lists, one for incoming pins and one for outgoing pins. addInPin and
 * addOutPin read native connection ends through Module1 and derive a unit string from each end.
 * They then either replace the connection label of a pin that already exists or append a new pin.
 * Layout code moves pins between the lists relative to an ECU with the swap methods, reorders them
 * by index, and hands native connection lines to the pins. CompareTo sorts components by total pin
 * count, largest first.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Ixrano.Sdp.Circuit.User
{
    public partial class CircuitComponent : IComparable, IDisposable
    {
        /// <summary>
        /// CONN_NONE is the zero value and so the default of _connType;
        /// CircuitDiagramViewerModelWrapper types any component whose connector type is not
        /// CONN_NONE as a CONNECTOR.
        /// </summary>
        public enum ConnectorType
        {
            CONN_NONE,
            CONN_REGULAR,
            CONN_JUNCTION_BOX,
            CONN_CHARGING_SOCKET,
            CONN_CUTCABLE,
            CONN_SPLICE,
            CONN_JOINT,
            CONN_JUNCTION,
            CONN_SOCKET
        };

        /// <summary>
        /// ECU is the zero value; the viewer's model wrapper sets the type of each component of
        /// the diagram it is given (setType).
        /// </summary>
        public enum ComponentType {
            ECU,
            CONNECTOR,
            COMPONENT
        };

        /// <summary>
        /// Read through getType and Type, and read directly by another component's swapPinsLeft and
        /// swapPinsRight to choose which way a pin moves.
        /// </summary>
        private ComponentType _type;
        private ConnectorType _connType;
        private Rect _componentRect;
        private string _componentLabelText;
        private Rect _componentLabelRect;
        private string _componentGroupImage;
        /// <summary>
        /// The constructor leaves both pin lists null, so they must be assigned, as through
        /// InPinList and OutPinList, before any pin method runs.
        /// </summary>
        private List<Pin> _inPinList;
        private List<Pin> _outPinList;
        private string _name;
        private string _label;
        private string _description;
        private string _pinRemovalToolIdentifier;
	    private int _unit;
        private bool _isPlacedLeftOfECU;
        private int _noOfMembersInGroup;

	    public CircuitComponent()
	    {
		    
	    }

        private void cleanup()
        {
        }
	
	    /// <summary>
	    /// Builds the label first, then the component rectangle, then the pins, all from the same
	    /// position; only the rectangle and pin steps receive the height.
	    /// </summary>
	    public void setLocation(int xPos, int yPos, int height)
	    {
            createLabel(xPos, yPos);
            createComponentRect(xPos, yPos, height);
            createPins(xPos, yPos, height);
	    }

	
	    // Properties
	    public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }
	
	    public string Label 
        {
            get
            {
                return _label;
            }

            set
            {
                _label = value;
            }
        }
	
	    public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
            }
        }
	
	    public Rect ComponentRect
        {
            get
            {
                return _componentRect;
            }
        }
                
	
	    public Rect ComponentLabelRect
        {
            get
            {
                return _componentLabelRect;
            }
        }


	    /// <summary>
	    /// The unit is built from the connector number and function id in the end's order list, and
	    /// a pin is identified by its name together with that unit, which is matched against
	    /// Pin.Label. A pin matching in either list only has its connection label replaced, so an
	    /// end seen again never moves a pin to the other list or adds a second copy.
	    /// </summary>
	    public unsafe void addInPin(string name, Circuit2.CircuitEntities.ConnectionEnd* connectionEnd, string connectionLabel)
	    {
            Standard.ListId* endOrders = Module1.GetEndOrderList(connectionEnd);
            string unit = Module1.Convert_connectorNo_to_funcUnit(Module1.GetConnectorNo(endOrders), Module1.GetFunctionId(endOrders));
            // The in list is searched before the out list, so a pair present in both would only
            // update the in-pin.
            if (hasInPin(name, unit))
            {
                Pin pin = getInPin(name, unit);
                if (null != pin)
                {
                    pin.ConnectionLabel = connectionLabel;
                }
            }
            else if (hasOutPin(name, unit))
            {
                Pin pin = getOutPin(name, unit);
                if (null != pin)
                {
                    pin.ConnectionLabel = connectionLabel;
                }
            }
            else
            {
                // Only a new pin needs the wire list, part id and internal-to-ECU flag, so these
                // native strings are read just in this branch.
                string funcAreaName = Module1.ReadNarrowString(Module1.GetEndWireList(connectionEnd));
                string pinPartNumber = Module1.ReadNarrowString(Module1.GetEndPartId(connectionEnd));
                string internalToECU = Module1.ReadNarrowString(Module1.GetEndInternalToEcuFlag(connectionEnd));
		   
                Pin pinObj = new Pin(name, unit, funcAreaName, pinPartNumber, internalToECU, connectionLabel);
                // Contains uses Pin's own equality rather than the name and unit match above;
                // checking both lists keeps this method from adding a pin the out list already
                // holds.
                if (!_inPinList.Contains(pinObj) && !_outPinList.Contains(pinObj))
                {
                    _inPinList.Add(pinObj);
                }
            }
	    }
	
	    /// <summary>
	    /// Mirrors addInPin, except that the out list is searched first and a new pin is appended
	    /// to the out list.
	    /// </summary>
	    public unsafe void addOutPin(string name, Circuit2.CircuitEntities.ConnectionEnd* connectionEnd, string connectionLabel)
	    {    
            Standard.ListId* endOrders = Module1.GetEndOrderList(connectionEnd);
            string unit = Module1.Convert_connectorNo_to_funcUnit(Module1.GetConnectorNo(endOrders), Module1.GetFunctionId(endOrders));
            if (hasOutPin(name, unit))
            {
                Pin pin = getOutPin(name, unit);
                if (null != pin)
                {
                    pin.ConnectionLabel = connectionLabel;
                }
            }
            else if (hasInPin(name, unit))
            {
                Pin pin = getInPin(name, unit);
                if (null != pin)
                {
                    pin.ConnectionLabel = connectionLabel;
                }
            }
            else
            {
                string funcAreaName = Module1.ReadNarrowString(Module1.GetEndWireList(connectionEnd));
                string pinPartNumber = Module1.ReadNarrowString(Module1.GetEndPartId(connectionEnd));
                string internalToECU = Module1.ReadNarrowString(Module1.GetEndInternalToEcuFlag(connectionEnd));

                Pin pinObj = new Pin(name, unit, funcAreaName, pinPartNumber, internalToECU, connectionLabel);
                if (!_inPinList.Contains(pinObj) && !_outPinList.Contains(pinObj))
                {
                    _outPinList.Add(pinObj);
                }
            }
    }

        /// <summary>
        /// Searches the in list before the out list and returns the first pin whose full name
        /// matches. When none matches it returns a new default Pin rather than null, so callers
        /// cannot test for absence with null.
        /// </summary>
        public Pin getPin(string pinName)
        {
            foreach (Pin pin in _inPinList)
            {
                if (pin.Name == pinName)
                {
                    return pin;
                }
            }

            foreach (Pin pin in _outPinList)
            {
                if (pin.Name == pinName)
                {
                    return pin;
                }
            }

            return new Pin();
        }
	
	    /// <summary>
	    /// Same search as getPin, but each pin is compared by the id Pin.extractPinId takes from
	    /// its name, so the argument is a pin id rather than a full name.
	    /// </summary>
	    public Pin getPinFromId(string pinName)
	    {
            foreach (Pin pin in _inPinList)
            {
                if (Pin.extractPinId(pin.Name) == pinName)
                {
                    return pin;
                }
            }

            foreach (Pin pin in _outPinList)
            {
                if (Pin.extractPinId(pin.Name) == pinName)
                {
                    return pin;
                }
            }

            return new Pin();
	    }
	
	    public ComponentType getType()
	    {
		    return _type;
	    }
	
	    public void setConnectorType(ConnectorType type)
	    {
		    _connType = type;
	    }
	
	    public ConnectorType getConnectorType()
	    {
		    return _connType;
	    }

        public bool hasInPin(Pin pin)
	    {
            return _inPinList.Contains(pin);
	    }

        /// <summary>
        /// Both name and label must match; addInPin and addOutPin pass their computed unit string
        /// as the label.
        /// </summary>
        public bool hasInPin(string name, string label)
        {
            foreach (Pin pinObj in _inPinList)
            {
                if (pinObj.Name == name && pinObj.Label == label)
                {
                    return true;
                }
            }
		    return false;
	    }
	
        public bool hasOutPin(Pin pin)
	    {
            return _outPinList.Contains(pin);
	    }

        public bool hasOutPin(string name, string label)
        {
            foreach (Pin pinObj in _outPinList)
            {
                if (pinObj.Name == name && pinObj.Label == label)
                {
                    return true;
                }
            }
		    return false;
	    }
	
	    /// <summary>
	    /// Returns the element IndexOf finds, which is the first element equal to the match, and
	    /// returns a new default Pin when nothing matches.
	    /// </summary>
	    public Pin getInPin(String name, String label)
	    {
            foreach (Pin pinObj in _inPinList)
            {
                if (pinObj.Name == name && pinObj.Label == label)
                {
                    return _inPinList[_inPinList.IndexOf(pinObj)];
                }
            }

            return new Pin();
	    }
	
	    public Pin getOutPin(String name, String label)
	    {
            foreach (Pin pinObj in _outPinList)
            {
                if (pinObj.Name == name && pinObj.Label == label)
                {
                    return _outPinList[_outPinList.IndexOf(pinObj)];
                }
            }

            return new Pin();
	    }

	    public bool getPinInfo(string info)
	    {
            return true;
        }
	
	    /// <summary>
	    /// Copies both lists into one temporary list so a single loop hands the same native line
	    /// set to every pin, in-pins first; the member lists themselves are not changed.
	    /// </summary>
	    public unsafe void addPinConnectionLines(Standard.ConnectionLineSet* pinConnectionLines)
	    {
		    List<Pin> combinedPinList = new List<Pin>();
            combinedPinList.AddRange(_inPinList);
            combinedPinList.AddRange(_outPinList);

            foreach (Pin pinObj in combinedPinList)
		    {
                pinObj.addConnectionLines(pinConnectionLines);
            }
	    }

        public bool IsPlacedLeftOfECU
        {
            get
            {
                return _isPlacedLeftOfECU; 
            }

            set
            {
                _isPlacedLeftOfECU = value;
            }
        }
	
	    /// <summary>
	    /// Adds the pin to the in list unless it is already there, then removes it from the out
	    /// list; for a pin not in the out list the removal does nothing and the pin is simply added
	    /// to the in list.
	    /// </summary>
	    public void swapPinFromOutToIn(Pin pin)
	    {
            if (!_inPinList.Contains(pin))
            {
                _inPinList.Add(pin);
            }

            _outPinList.Remove(pin);
        }

        public int NoOfMembersInGroup
        {
            get
            {
                return _noOfMembersInGroup;
            }

            set
            {
                _noOfMembersInGroup = value;
            }
        }


        /// <summary>
        /// The setter replaces the list object itself, so pins added before the call stay with the
        /// old list.
        /// </summary>
        public List<Pin> InPinList
        {
            get
            {
                if(_inPinList != null)
                {
                    return _inPinList;
                }
                return null;
            }
            set
            {
                _inPinList = value;
            }

        }

        public ComponentType Type
        {
            get
            {
                return _type;
            }
        }

        public string ComponentGroupImage
        {
            get
            {
                return _componentGroupImage;
            }
        }

        public List<Pin> OutPinList
        {
            get
            {
                return _outPinList;
            }
            set
            {
                _outPinList = value;
            }
        }

        /// <summary>
        /// Moves the first in-pin named pinId to position index and puts the pin that was there
        /// into the old slot; nothing changes if index is not below the count or no name matches.
        /// Example: for [A, B, C], pinId C and index 0, currentIndex reaches 2, temp is A, and the
        /// list becomes [C, B, A].
        /// </summary>
        public void swapInPinId(string pinId, int index, Pin pin)
	    {
            if (index < _inPinList.Count)
            {
                int currentIndex = 0;
                foreach (Pin pinObj in _inPinList)
                {
                    if (pinObj.Name == pinId)
                    {
                        ///// Swap
                        Pin temp = _inPinList[index];
                        _inPinList[index] = pinObj;
                        _inPinList[currentIndex] = temp;
                        // The break is required, because writing through the indexer changes the
                        // list's version and continuing the foreach would throw
                        // InvalidOperationException.
                        break;
                    }
                    currentIndex++;
                }
            }
        }
	
	    /// <summary>
	    /// The same swap as swapInPinId, performed on the out list.
	    /// </summary>
	    public void swapOutPinId(string pinId, int index, Pin pin)
	    {
            if (index < _outPinList.Count)
            {
                int currentIndex = 0;
                foreach (Pin pinObj in _outPinList)
                {
                    if (pinObj.Name == pinId)
                    {
                        ///// Swap
                        Pin temp = _outPinList[index];
                        _outPinList[index] = pinObj;
                        _outPinList[currentIndex] = temp;
                        break;
                    }
                    currentIndex++;
                }
            }
	    }
	
	    /// <summary>
	    /// The direction depends on the other component. Next to an ECU the pin moves from the in
	    /// list to the out list, and next to anything else it moves from out to in. A pin not in
	    /// the source list stays where it is, and a moved pin is appended at the end of its new
	    /// list.
	    /// </summary>
	    public void swapPinsLeft(Pin pin, CircuitComponent comp)
	    {
		    if(comp._type == ComponentType.ECU)
		    {
			    if(_inPinList.Contains(pin))
			    {
				    _outPinList.Add(pin);
                    _inPinList.Remove(pin);
                }
			}
		    else
		    {
			    if(_outPinList.Contains(pin))
			    {
				    _inPinList.Add(pin);
                    _outPinList.Remove(pin);
                }
			}
	    }

	    /// <summary>
	    /// Moves opposite to swapPinsLeft: next to an ECU a pin goes from out to in, and next to
	    /// anything else from in to out.
	    /// </summary>
	    public void swapPinsRight(Pin pin, CircuitComponent comp)
	    {
		    if(comp._type == ComponentType.ECU)
		    {
			    if(_outPinList.Contains(pin))
			    {
				    _inPinList.Add(pin);
                    _outPinList.Remove(pin);
                }
			}
		    else
		    {
			    if(_inPinList.Contains(pin))
			    {
				    _outPinList.Add(pin);
                    _inPinList.Remove(pin);
                }
			}
	    }
	
	
	    public unsafe void setComponentIconOffset(Circuit2.User2.RectPair* boundingBox)
	    {
		    /////Empty
	    }

        /// <summary>
        /// Compares the other component's total pin count with this one's, reversing the usual
        /// order so that a sort puts components with more pins first. Example: this component has 3
        /// pins and obj has 5, so 5.CompareTo(3) is positive and this component sorts after obj. A
        /// null obj compares as equal.
        /// </summary>
        public virtual int CompareTo(object obj)
        {
            int result = 0;

            if (obj != null)
            {
                CircuitComponent comp = obj as CircuitComponent;

                int otherCompPinCnt = comp._inPinList.Count + comp._outPinList.Count;
                int thisCompPinCnt = _inPinList.Count + _outPinList.Count;

                result = otherCompPinCnt.CompareTo(thisCompPinCnt);
            }

            return result;
        }

    	private void showOnlySelectedPin(Pin pin)
	    {
            //////Do Nothing
        }

	    /// <summary>
	    /// cleanup runs only when this is called with true, as Dispose() does.
	    /// </summary>
	    protected virtual void Dispose(bool b)
        {
            if (b)
            {
                cleanup();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
