/*
 * Draws one event arrow on a sequence chart between a source and a destination instance, with its
 * operation text as a label and an optional note. The constructor resolves both x positions
 * through the shared Msc, builds the line and label, and adds them to the canvas at once. Draw
 * then only moves them to the row y and draws the note and arrowhead, choosing the side by which
 * instance lies further left.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using Ixrano.Sdp.User.UserFunctionUI;
using Ixrano.Sdp.UserFunction.UI;

namespace Ixrano.Sdp.UserFunction.User
{
    public class EventSequence : SequenceItem
    {
        /// <summary>
        /// Lists the same numbers, 0 to 2, that the constructor compares _seq.EventType against.
        /// </summary>
        private enum EventType { EnvironmentEvent=0, SignalEvent=1, CANEvent=2 };
        private int _x1;
        private int _x2;
        private Label parameter;
        private SequenceEventData _seq;
        private Line eventLine;
        private Msc _msc;

        public EventSequence(SequenceEventData seq, Msc m, Canvas c)
        {
            _seq = seq;
            _msc = m;
            _x1 = m.GetInstanceItemSource(_seq.Source);
            _x2 = m.GetInstanceItemDestination(_seq.Dest);

            eventLine = new Line();
            eventLine.X1 = _x1;
            eventLine.X2 = _x2;
            // Type 0 is a blue dash-dot line (8 on, 4 off, 4 on, 4 off), type 1 solid blue, and
            // type 2 solid black; any other value sets no stroke.
            if (_seq.EventType == 0)
            {
                DoubleCollection dc = new DoubleCollection();
                dc.Add(8); dc.Add(4); 
                dc.Add(4); dc.Add(4);
                eventLine.StrokeDashArray = dc;
                eventLine.Stroke = Brushes.Blue;
            }
            if(_seq.EventType == 1)
                eventLine.Stroke = Brushes.Blue;
            if(_seq.EventType == 2)
                eventLine.Stroke = Brushes.Black;

            parameter = new Label();
            parameter.Background = Brushes.White;
            parameter.Padding = new System.Windows.Thickness(0);
            parameter.Content = _seq.Op;
            // Added here, so the line and label join the canvas once per event, however many times
            // Draw runs.
            c.Children.Add(eventLine);
            c.Children.Add(parameter);
        }

        public override int GetItemYPos()
        {
            return _yPos;
        }

        public override void Draw(Canvas c, int yPos)
        {
            _yPos = yPos;
            
            // The line's own Y1 and Y2 stay 0, so its canvas top alone sets its row.
            Canvas.SetTop(eventLine, yPos);
            // Z index 2 keeps the label above the line it sits on.
            Panel.SetZIndex(parameter, 2);

            // The label's rendered width lets it be right-aligned against the source instance.
            double a = parameter.ActualWidth;
            Canvas.SetTop(parameter, yPos - 20);
            // The swap is made in locals, so the fields keep their order for every Draw call.
            if (_x1 > _x2)
            {
                int left = _x2;
                int right = _x1;
                // After the swap right is the source, and the label ends 3 left of it.
                Canvas.SetLeft(parameter, right - a - 3);
                if(_seq.Note.Length > 0)
                    _msc.DrawNote(right + 5, yPos - 7, _seq.Note);
                // Only type 2 events pass false as the arrow flag; all other types pass true.
                if(_seq.EventType == 2)
                    _msc.DrawArrow(left + 2, yPos, "left", false);
                else
                    _msc.DrawArrow(left + 2, yPos, "left", true);
            }
            else
            {
                // Left to right, the label starts 3 right of the source, and the note sits 15 left
                // of it.
                Canvas.SetLeft(parameter, _x1 + 3);
                if (_seq.Note.Length > 0)
                    _msc.DrawNote(_x1 - 15, yPos - 7, _seq.Note);
                if (_seq.EventType == 2)
                    _msc.DrawArrow(_x2 - 11, yPos, "right", false);
                else
                    _msc.DrawArrow(_x2 - 11, yPos, "right", true);
            }
        }
    } // end class EventSequence
}
