using System.Collections.Generic;
using System.Windows;

namespace Ixrano.Sdp.Circuit.User
{
    /// <summary>
    /// Placement of a component on the diagram, in model units: the name label on top, the box
    /// below it, input pins on the box's left edge and output pins on its right edge.
    /// </summary>
    public partial class CircuitComponent
    {
        private const int UNIT = 6;
        private const int LABEL_HEIGHT = 3 * UNIT;
        private const int COMPONENT_WIDTH = 10 * UNIT;

        public void setType(ComponentType type)
        {
            _type = type;
        }

        /// <summary>
        /// The label starts at the placement point and is one unit wide per character of the
        /// name, plus a unit on each side.
        /// </summary>
        private void createLabel(int xPos, int yPos)
        {
            _componentLabelText = _name;
            int length = (_name == null) ? 0 : _name.Length;
            _componentLabelRect = new Rect(xPos, yPos, (length + 2) * UNIT, LABEL_HEIGHT);
        }

        private void createComponentRect(int xPos, int yPos, int height)
        {
            _componentRect = new Rect(xPos, yPos + LABEL_HEIGHT, COMPONENT_WIDTH, height);
        }

        /// <summary>
        /// Each side's pins share the box height evenly: with two pins on a box of height 60 they
        /// sit 20 and 40 below its top.
        /// </summary>
        private void createPins(int xPos, int yPos, int height)
        {
            placePins(_inPinList, xPos, yPos + LABEL_HEIGHT, height);
            placePins(_outPinList, xPos + COMPONENT_WIDTH, yPos + LABEL_HEIGHT, height);
        }

        private static void placePins(List<Pin> pins, double x, double top, int height)
        {
            for (int i = 0; i < pins.Count; i++)
            {
                pins[i].Location = new Point(x, top + (double)height * (i + 1) / (pins.Count + 1));
            }
        }
    }
}
