/*
 * Draws one circuit component onto a Canvas as soon as it is constructed: a scaled outline, a name
 * label, one DrawPin per input and output pin, and an optional group image. Model coordinates are
 * multiplied by the scale and then offset by 4 horizontally and 20 vertically, the same transform
 * DrawConnection applies, so components and connections on one canvas line up. Every shape goes
 * straight into the parent canvas's children, while the object keeps the DrawPin list and the
 * component rectangle for callers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Shapes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Ixrano.Sdp.Circuit.User;
using Ixrano.Sdp.LogHandler;
using System.Windows.Media.Imaging;

namespace Ixrano.Sdp.Circuit.UI
{
    internal class DrawComponent
    {
        private const int UNIT = 6;
        /// <summary>
        /// Offsets in screen units, added after scaling; Draw writes the same values as the
        /// literals 4 and 20.
        /// </summary>
        private const int X_MARGIN = 4;
        private const int Y_MARGIN = 20;

        private ResourceDictionary _resources;
        private Canvas _parentCanvas;
        private double _scale;
        private CircuitComponent _component;

        // The line thickness of the component outline
        private double _line_thickness = 2;

        private Brush _brush = Brushes.Black;
        /// <summary>
        /// Passed unscaled to each DrawPin together with the scale.
        /// </summary>
        public double _pinRadius = 3.5;

        //The DrawPin's list
        private List<DrawPin> _drawPins = new List<DrawPin>();
        private Rect _componentRect = new Rect();
        private Rect _componentLabelRect = new Rect();
        private Label _label = new Label();
        /// <summary>
        /// Input pins first, then output pins; Draw creates DrawPins in this order, so index i of
        /// Pins matches index i here.
        /// </summary>
        private ArrayList _pins = new ArrayList();

        /// <summary>
        /// Construction draws at once, so each instance adds its own shapes to parentCanvas; a
        /// later call to Draw would add a second set and append duplicate DrawPins.
        /// </summary>
        public DrawComponent(ResourceDictionary resources,
                             Canvas parentCanvas,
                             CircuitComponent component,
                             double scale)
        {
            _resources = resources;
            _parentCanvas = parentCanvas;
            _component = component;

            _componentRect = component.ComponentRect;
            _scale = scale;

            _componentLabelRect = component.ComponentLabelRect;

            ArrayList nPins = new ArrayList();
            int i = 0;
            // Inserting at i++ appends, which keeps the input pins ahead of the output pins.
            foreach (Pin pin in component.InPinList)
            {
                nPins.Insert(i++, pin);
            }
            foreach (Pin pin in component.OutPinList)
            {
                nPins.Insert(i++, pin);
            }

            _pins = nPins;
            
            this.Draw();
        }

        public List<DrawPin> Pins
        {
            get { return _drawPins; }
        }

        public Rect ComponentRect
        {
            get { return _componentRect; }
        }

        public CircuitComponent CircuitComponent
        {
            get
            {
                return _component;
            }
        }

        /// <summary>
        /// Example: at scale 2, a rectangle corner at (10, 5) becomes (10*2+4, 5*2+20) = (24, 30)
        /// on the canvas.
        /// </summary>
        public void Draw()
        {
            // draw the outline of the box ...
            Point topLeft = new Point(
              this._componentRect.TopLeft.X * _scale + 4,
              this._componentRect.TopLeft.Y * _scale + 20);
            Point topRight = new Point(
             this._componentRect.TopRight.X * _scale + 4,
             this._componentRect.TopRight.Y * _scale + 20);
            Point bottomRight = new Point(
           this._componentRect.BottomRight.X * _scale + 4,
           this._componentRect.BottomRight.Y * _scale + 20);
            Point bottomLeft = new Point(
           this._componentRect.BottomLeft.X * _scale + 4,
           this._componentRect.BottomLeft.Y * _scale + 20);

            Point componentLabelTopLeft = new Point(
            this._componentLabelRect.TopLeft.X * _scale + 4,
            this._componentLabelRect.TopLeft.Y * _scale + 20);
            Point componentLabelTopRight = new Point(
            this._componentLabelRect.TopRight.X * _scale + 4,
            this._componentLabelRect.TopRight.Y * _scale + 20);
            Point componentLabelBottomRight = new Point(
            this._componentLabelRect.BottomRight.X * _scale + 4,
            this._componentLabelRect.BottomRight.Y * _scale + 20);

            // The order matters because the Polyline joins the points in sequence with no closing
            // segment: from the label's bottom-right up and across to its top-left, then around
            // the component from bottom-left through bottom-right and top-right to top-left.
            PointCollection compPoints = new PointCollection();

            compPoints.Add(componentLabelBottomRight);                        
            compPoints.Add(componentLabelTopRight);
            compPoints.Add(componentLabelTopLeft);
            compPoints.Add(bottomLeft);
            compPoints.Add(bottomRight);
            compPoints.Add(topRight);
            compPoints.Add(topLeft);

            
            
            //Component label
            CircuitText label = new CircuitText((double)componentLabelTopLeft.X + _scale,
              (double)componentLabelTopLeft.Y, _component.Name);
            
            // The label starts one scale unit right of the label rectangle's scaled top-left and
            // is shifted a further X_MARGIN right and down on the canvas; its font grows with the
            // scale, for example 24 at scale 2.
            label.FontSize = 12 * _scale;
            Canvas.SetLeft(label, label.GetTopLeftPoint().X + X_MARGIN);
            Canvas.SetTop(label, label.GetTopLeftPoint().Y + X_MARGIN);

            _parentCanvas.Children.Add(label);

            double scaledThickness = new Double();
            Polyline compBox = new Polyline();
            compBox.Points = compPoints;
            compBox.Stroke = _brush;
            // Outline thickness follows the scale: 2 at scale 1, 4 at scale 2.
            scaledThickness = _line_thickness * _scale;
            compBox.StrokeThickness = scaledThickness;
            // Any code that finds this shape on the canvas can reach the model component through
            // Tag.
            compBox.Tag = _component;

            _parentCanvas.Children.Add(compBox);

            // draw the pins
            foreach (Pin pin in _pins)
            {
                // Each DrawPin draws itself onto the same canvas as it is created, using the model
                // pin and the current scale.
                _drawPins.Add(new DrawPin(
                  _resources,
                  this._parentCanvas,
                  pin,
                  _pinRadius,
                  _scale));
            }

            // The image is drawn only when a group image name is set; the empty note means it gets
            // no tooltip.
            if (!string.IsNullOrEmpty(_component.ComponentGroupImage))
            {
                DrawNote(_componentRect, _component.ComponentGroupImage, "");
            }

        }

        /// <summary>
        /// Builds an image of 26 by 30 times the scale from WorkingDirectory + "/" + the image
        /// name, where WorkingDirectory is read from the application properties. It centres the
        /// image horizontally over compRect and places it 15 model units below the top. Any
        /// exception raised inside the try, including a missing WorkingDirectory property, is
        /// rethrown as an Exception that names the image and carries the cause as its
        /// InnerException.
        /// </summary>
        private void DrawNote(Rect compRect, String componentGroupImage, String note)
        {
            Image img = new Image();
            img.Width = 26 * _scale;
            img.Height = 30 * _scale;

            BitmapImage newImage = new BitmapImage();
            newImage.BeginInit();
            try
            {
                String WorkingDirectory = System.Windows.Application.Current.Properties["WorkingDirectory"].ToString();
                Uri imagePathUri = new Uri(WorkingDirectory + "/" + componentGroupImage, UriKind.RelativeOrAbsolute);
                newImage.UriSource = imagePathUri;

                // Decoding straight to the display size keeps the bitmap from being decoded at its
                // full resolution.
                newImage.DecodePixelWidth = (int)img.Width;
                newImage.DecodePixelHeight = (int)img.Height;
                newImage.EndInit();
                img.Source = newImage;

                if (note != "")
                {
                    ToolTip toolTip = new ToolTip();
                    toolTip.Content = note;
                    img.ToolTip = toolTip;
                }

                // Example at scale 1: with X = 10 and width 40, left = (10 + (40 - 26) / 2) * 1 +
                // 4 = 21.
                Canvas.SetLeft(img, (compRect.TopLeft.X + ((compRect.Width - img.Width) / 2)) * _scale + X_MARGIN);
                Canvas.SetTop(img, (_componentRect.TopLeft.Y + 15) * _scale + Y_MARGIN);

                _parentCanvas.Children.Add(img);
            }
            catch (Exception ex){
                Exception e = new Exception("Image " + componentGroupImage + " is missing.", ex);
                throw e;
            }
        }

    }
}
