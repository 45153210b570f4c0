/*
 * Draws a reference box, a rounded white rectangle spanning the instances named in the reference
 * data, with its note to the right. The constructor computes the leftmost and rightmost instance
 * positions, and Draw places the box at the given row. RefMenu attaches a context menu to the box.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using Ixrano.Sdp.User.UserFunctionUI;
using Ixrano.Sdp.UserFunction.UI;

namespace Ixrano.Sdp.UserFunction.User
{
    public class ReferenceSequence : SequenceItem
    {
        private const int TOP = 50;
        private Rectangle rect;
        private int _x1;
        private int _x2;
        private SequenceReferenceData _srd;
        private Msc _msc;

        public ReferenceSequence(SequenceReferenceData srd, Msc m) 
        {
            _srd = srd;
            _msc = m;
            rect = new Rectangle(); 
            rect.RadiusX = 10; 
            rect.RadiusY = 10; 
            rect.Height = 30; 
            rect.Stroke = Brushes.Black; 
            rect.Fill = Brushes.White; 
            // Z index 100 keeps the box above chart lines it covers.
            Panel.SetZIndex(rect, 100); 

            // The first instance position sets the left edge and any lower one replaces it. If
            // InstNames is empty, the edge stays at 500.
            int x = _x1 = 500; 
            bool firstInst = true;
            foreach(string ss in _srd.InstNames) 
            { 
                // "all" replaces whatever was found so far with the first instance's label centre
                // and ends the scan.
                if (ss == "all") 
                { 
                    _x1 = _msc.FindFirstInstanceLabelCenter(); 
                    break; 
                } 
                x = m.GetInstanceItemSource(ss); 
                if (firstInst || x < _x1) 
                    _x1 = x; 
                firstInst = false;
            }
            // The right edge starts at 0 and keeps the largest position; "all" sets it to the last
            // instance's label centre.
            x = _x2 = 0; 
            foreach(string ss in _srd.InstNames) 
            { 
                if (ss == "all") 
                { 
                    _x2 = _msc.FindLastInstanceLabelCenter(); 
                    break; 
                } 
                x = m.GetInstanceItemSource(ss); 
                if (x > _x2) 
                    _x2 = x; 
            } 
            // The extra 40 leaves 20 of margin on each side, matching the 20 shift in Draw.
            // Example: _x1 100 and _x2 300 give width 240, from x 80 to 320.
            rect.Width = _x2 - _x1 + 40; 
        }

        public override int GetItemYPos()
        {
            return _yPos;
        }

        public override void Draw(Canvas c, int yPos)
        { 
            _yPos = yPos; 
            Canvas.SetLeft(rect, _x1 - 20); 
            // With height 30, the box spans yPos - 10 to yPos + 20.
            Canvas.SetTop(rect, yPos - 10);
            c.Children.Add(rect); 
            // The note sits 5 past the box's right edge at _x2 + 20.
            _msc.DrawNote(_x2 + 25, yPos + 10, _srd.Note); 
        }

        public ContextMenu RefMenu
        {
            set { rect.ContextMenu = value; }
        }
    } // end class ReferenceSequence
}
