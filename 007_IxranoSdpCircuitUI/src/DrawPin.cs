using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Ixrano.Sdp.Circuit.User;

namespace Ixrano.Sdp.Circuit.UI
{
    /// <summary>
    /// Draws one pin as a circle at its place on the component, with its id beside it and its
    /// connection label as tooltip, on the parent canvas during construction.
    /// </summary>
    internal class DrawPin
    {
        private const int X_MARGIN = 4;
        private const int Y_MARGIN = 20;

        private ResourceDictionary _resources;
        private Canvas _parentCanvas;
        private Pin _pin;
        private double _radius;
        private double _scale;

        public DrawPin(ResourceDictionary resources, Canvas parentCanvas, Pin pin, double radius, double scale)
        {
            _resources = resources;
            _parentCanvas = parentCanvas;
            _pin = pin;
            _radius = radius;
            _scale = scale;

            this.Draw();
        }

        public Pin Pin
        {
            get { return _pin; }
        }

        public void Draw()
        {
            // Model to canvas as for the component box: scale, then shift by the margin.
            Point centre = new Point(_pin.Location.X * _scale + X_MARGIN, _pin.Location.Y * _scale + Y_MARGIN);
            double scaledRadius = _radius * _scale;

            Ellipse circle = new Ellipse();
            circle.Width = 2 * scaledRadius;
            circle.Height = 2 * scaledRadius;
            circle.Stroke = Brushes.Black;
            circle.Fill = Brushes.White;
            circle.StrokeThickness = _scale;
            circle.Tag = _pin;
            if (!string.IsNullOrEmpty(_pin.ConnectionLabel))
            {
                circle.ToolTip = _pin.ConnectionLabel;
            }
            Canvas.SetLeft(circle, centre.X - scaledRadius);
            Canvas.SetTop(circle, centre.Y - scaledRadius);
            _parentCanvas.Children.Add(circle);

            CircuitText label = new CircuitText(centre.X + scaledRadius, centre.Y - 2 * scaledRadius - 8 * _scale, Pin.extractPinId(_pin.Name));
            label.FontSize = 9 * _scale;
            Canvas.SetLeft(label, label.GetTopLeftPoint().X);
            Canvas.SetTop(label, label.GetTopLeftPoint().Y);
            _parentCanvas.Children.Add(label);
        }
    }
}
