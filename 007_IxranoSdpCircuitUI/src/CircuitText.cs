/*
 * A TextBlock that keeps a copy of a top-left point given at construction and shows its text bold
 * while the mouse is over it, switching to Medium weight when the mouse leaves. Callers read the
 * stored point back to place the block; nothing here sets its Canvas position.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace Ixrano.Sdp.Circuit.UI
{
    public class CircuitText : TextBlock
    {
        private Point _point;

        public CircuitText(Point point, string text)
        {
            this._point = new Point(point.X, point.Y);

            this.Text = text;
            this.MouseEnter += CircuitText_MouseEnter;
            this.MouseLeave += CircuitText_MouseLeave;
        }

        public CircuitText(double xPoint, double yPoint, string text)
        {
            this._point = new Point(xPoint, yPoint);

            this.Text = text;
            this.MouseEnter += CircuitText_MouseEnter;
            this.MouseLeave += CircuitText_MouseLeave;
        }

        public Point GetTopLeftPoint()
        {
            return this._point;
        }

        /// <summary>
        /// Changes only the stored copy of the point; Canvas.Left and Canvas.Top of the element
        /// stay as they were.
        /// </summary>
        public void SetTopLeftPoint(double left, double top)
        {
            this._point.X = left;
            this._point.Y = top;
        }

        private void CircuitText_MouseLeave(object sender, MouseEventArgs e)
        {
            this.FontWeight = FontWeights.Medium;
        }

        private void CircuitText_MouseEnter(object sender, MouseEventArgs e)
        {
            this.FontWeight = FontWeights.Bold;
        }

    }
}
