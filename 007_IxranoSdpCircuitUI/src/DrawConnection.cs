/*
 * Draws one circuit connection as a black Polyline on a Canvas when it is constructed, using the
 * same scale and 4/20 offset as components. A connection affected by S-order is dashed, and the
 * text of the S_OrderLabel resource is placed ahead of its HTML tooltip, which is built from the
 * connection's info. Hovering thickens the line from 1.5 to 4 times the scale, and leaving
 * restores it.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;
using System.Windows.Media;
using System.Windows.Shapes;
using Ixrano.Sdp.Circuit.User;
using System.Windows.Input;

namespace Ixrano.Sdp.Circuit.UI
{

    internal class DrawConnection
    {
        private const int UNIT = 6;
        private const int X_MARGIN = 4;
        private const int Y_MARGIN = 20;

        private ResourceDictionary _resources;
        private PointCollection _scaledConnectionPoints = new PointCollection();
        private Polyline _connection = new Polyline();
        private string _sOrderAffectedText;
        private String _info;
        private bool _sOrderAffected;
        private double _strokeThickness = 1.5;
        private double _highLighStokeThickness = 4;
        private Canvas _parentCanvas;
        private ArrayList _connectionPoints; // of Point;
        private double _scale;


        public DrawConnection(
          ResourceDictionary resources,
          Canvas parentCanvas,
          Connection connection,
          double scale)
        {
            _resources = resources;
            _info = DataFormats.Html;
            _info = connection.Info;
            _scale = scale;
            _connectionPoints = connection.Points;
            _parentCanvas = parentCanvas;
            _sOrderAffected = connection.IsAffectedBySOrder;
            // The S_OrderLabel resource must exist even for connections that are not affected,
            // because ToString is called on it every time.
            _sOrderAffectedText = _resources["S_OrderLabel"].ToString();

            Control parent = (Control)parentCanvas.Parent;
            this.Draw();
        }

        public void Draw()
        {
            // Points are appended to the field collection and the handlers are attached again on
            // each call, so Draw runs once, from the constructor.
            foreach (Point point in _connectionPoints)
            {
                _scaledConnectionPoints.Add(new Point(point.X * _scale + X_MARGIN, point.Y * _scale + Y_MARGIN));
            }
            _connection.Points = _scaledConnectionPoints;
            _connection.Stroke = Brushes.Black;
            if (_sOrderAffected)
            {
                // Dash pattern of 10 on and 5 off, measured in multiples of the stroke thickness,
                // so the dashes scale with the line.
                _connection.StrokeDashArray.Add(10);
                _connection.StrokeDashArray.Add(5);
            }
            _connection.StrokeThickness = _strokeThickness * _scale;
            _connection.MouseEnter += connection_MouseEnter;
            _connection.MouseLeave += new MouseEventHandler(_connection_MouseLeave);
            
            _parentCanvas.Children.Add(_connection);

            string sOrderContent = string.Empty;
            if (_sOrderAffected)
            {
                sOrderContent += "<table><tr><td>" + _sOrderAffectedText + "</td></tr></table>";
            }

            // A tooltip is created only when info is non-empty, so an S-order connection with
            // empty info shows no S-order text at all.
            if (_info.Length > 0)
            {
                ToolTip ttipInfo = new ToolTip();
                RichTextBox rTextboxInfo = new RichTextBox();
                // The tooltip is 160 wide when the resources contain a CrimpTool key and 280
                // otherwise.
                rTextboxInfo.Width = (_resources.Contains("CrimpTool") ? 160 : 280);
                rTextboxInfo.Margin = new Thickness(0);
                rTextboxInfo.Padding = new Thickness(0);
                rTextboxInfo.BorderThickness = new Thickness(0);
                rTextboxInfo.IsReadOnly = true;
                rTextboxInfo.Background = Brushes.Transparent;

                rTextboxInfo.TryParseHTML(sOrderContent + _info);

                ttipInfo.Content = rTextboxInfo;
                _connection.ToolTip = ttipInfo;
            }
        }

        void _connection_MouseLeave(object sender, MouseEventArgs e)
        {
            // The thickness goes back to 1.5 times the scale only when the pointer is not directly
            // over the line.
            if (_connection.IsMouseDirectlyOver == false)
            {
                _connection.StrokeThickness = _strokeThickness * _scale;
            }
        }

        public void connection_MouseEnter(object sender, MouseEventArgs e)
        {
            _connection.StrokeThickness = _highLighStokeThickness * _scale;
        }
    }
}
