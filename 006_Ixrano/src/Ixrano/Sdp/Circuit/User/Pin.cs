using System;
using System.Windows;

namespace Ixrano.Sdp.Circuit.User
{
    /// <summary>
    /// One pin of a circuit component: its name, the unit it belongs to (Label), the connection
    /// drawn to it and its place on the diagram.
    /// </summary>
    public class Pin
    {
        private string _name;
        private string _label;
        private string _funcAreaName;
        private string _pinPartNumber;
        private string _internalToECU;
        private string _connectionLabel;
        private Point _location;
        private unsafe Standard.ConnectionLineSet* _connectionLines;

        public Pin()
        {
        }

        public Pin(string name, string label, string funcAreaName, string pinPartNumber, string internalToECU, string connectionLabel)
        {
            _name = name;
            _label = label;
            _funcAreaName = funcAreaName;
            _pinPartNumber = pinPartNumber;
            _internalToECU = internalToECU;
            _connectionLabel = connectionLabel;
        }

        public string Name
        {
            get { return _name; }
        }

        public string Label
        {
            get { return _label; }
        }

        public string ConnectionLabel
        {
            get { return _connectionLabel; }
            set { _connectionLabel = value; }
        }

        /// <summary>
        /// The centre of the pin on the diagram, set when its component is placed.
        /// </summary>
        public Point Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// The id is the part of the name after its last ':', e.g. "X1:12" gives "12"; a name
        /// without ':' is its own id.
        /// </summary>
        public static string extractPinId(string pinName)
        {
            if (pinName == null)
            {
                return null;
            }
            return pinName.Substring(pinName.LastIndexOf(':') + 1);
        }

        /// <summary>
        /// Keeps the native set of routed lines, so the pin's lines are the component's.
        /// </summary>
        public unsafe void addConnectionLines(Standard.ConnectionLineSet* pinConnectionLines)
        {
            _connectionLines = pinConnectionLines;
        }

        /// <summary>
        /// Two pins are equal when name and unit are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            Pin other = obj as Pin;
            return other != null && other._name == _name && other._label == _label;
        }

        public override int GetHashCode()
        {
            return (_name ?? String.Empty).GetHashCode() ^ (_label ?? String.Empty).GetHashCode();
        }
    }
}
