/*
 * Draws one timer on a sequence chart canvas. It draws a small hourglass beside the source
 * instance, and a bracket that runs from the instance to the hourglass, down to the row where the
 * timer stops, and back. It adds an arrow into the instance at that end, the timer name above, and
 * the start and end notes. The constructor resolves the source x once through the shared Msc, and
 * Draw places everything relative to that x and the row y it is given, keeping the y for
 * GetItemYPos.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Ixrano.Sdp.UserFunction.User;
using Ixrano.Sdp.UserFunction.UI;

namespace Ixrano.Sdp.User.UserFunctionUI
{
    /// <summary>
    /// Draws a timer sequence item with its start and end notes
    /// </summary>
    public class TimerSequence : SequenceItem
    {
        private const int TOP = 50;
        private int _x1;
        private TimerData _td;
        private Msc _msc;

        public TimerSequence(TimerData td, Msc m)
        {
            _td = td;
            _msc = m;
            _x1 = m.GetInstanceItemSource(_td.Source);
        }

        public override int GetItemYPos()
        {
            return _yPos;
        }

        public override void Draw(Canvas c, int yPos)
        {
            _yPos = yPos;
            _msc.DrawNote(_x1 + 35, yPos, _td.StartNote);
            _msc.DrawNote(_x1 + 35, yPos + 30, _td.EndNote);
            // With _x1 = 100 the hourglass spans x 120 to 130, and its middle, 125, is where the
            // bracket lines meet it.
            int center = _x1 + 20;
            Polyline line = new Polyline();
            line.StrokeThickness = 1;
            line.Stroke = Brushes.Black;
            // The points trace the top edge, a diagonal down to the bottom left, the bottom edge,
            // then a diagonal back to the start; the crossing diagonals form a 10 by 10 hourglass
            // whose top is at yPos.
            PointCollection points = new PointCollection();
            points.Add(new System.Windows.Point(center, yPos));
            points.Add(new System.Windows.Point(center + 10, yPos));
            points.Add(new System.Windows.Point(center, yPos + 10));
            points.Add(new System.Windows.Point(center + 10, yPos + 10));
            points.Add(new System.Windows.Point(center, yPos));
            line.Points = points;
            c.Children.Add(line);

            // Horizontal link from the instance to the hourglass middle, at half its height.
            Line l2 = new Line();
            l2.Stroke = Brushes.Black;
            l2.X1 = _x1;
            l2.X2 = center + 5;
            l2.Y1 = yPos + 5;
            l2.Y2 = l2.Y1;
            c.Children.Add(l2);

            // Vertical bracket leg, starting at the bottom of the hourglass.
            l2 = new Line();
            l2.Stroke = Brushes.Black;
            l2.X1 = center + 5;
            l2.X2 = l2.X1;
            l2.Y1 = yPos + 10;
            // The end is measured from yPos, so it is yPos plus a row count times 60,
            // minus 10. Example: start id 2, stop id 5 gives yPos + 3 * 60 - 10 = yPos + 170.
            int endY = yPos + (_td.StopTimeId - _td.StartTimeId) * 60 - 10;
            l2.Y2 = endY;
            c.Children.Add(l2);

            // Return leg back to the instance at the stop row, finished by the left-pointing arrow
            // below.
            l2 = new Line();
            l2.Stroke = Brushes.Black;
            l2.X1 = center + 5;
            l2.X2 = _x1;
            l2.Y1 = endY;
            l2.Y2 = l2.Y1;
            c.Children.Add(l2);

            _msc.DrawArrow(_x1, l2.Y2, "left", false);

            // The white, unpadded label sits 15 above the row and covers the lines behind it.
            Label label = new Label();
            label.Background = Brushes.White;
            label.Padding = new System.Windows.Thickness(0);
            label.Content = _td.NamePresentation;
            Canvas.SetLeft(label, _x1 + 2);
            Canvas.SetTop(label, yPos - 15);
            c.Children.Add(label);
        }
    } // end class TimerSequence
} // end namespace
