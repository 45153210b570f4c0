using System.Collections.Generic;
using System.Windows.Controls;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.Circuit.User;

namespace Ixrano.Sdp.Circuit.UI
{
    /// <summary>
    /// Shows the placed circuit diagram of a CircuitDiagramViewerModelWrapper: its components with
    /// their pins, and its wires.
    /// </summary>
    public partial class CircuitDiagramViewer : UserControl, IView
    {
        private CircuitDiagramViewerModelWrapper _wrapper;

        private double _scale = 1;

        private List<DrawComponent> _components = new List<DrawComponent>();

        public CircuitDiagramViewer()
        {
            this.InitializeComponent();
        }

        #region IView Members

        public void Initialize(IModelWrapper wrapper)
        {
            this._wrapper = wrapper as CircuitDiagramViewerModelWrapper;
        }

        public void ModelLoaded()
        {
            DrawDiagram();
        }

        public void ViewClosing()
        {
        }

        #endregion

        /// <summary>
        /// Redraws the whole canvas; a wrapper without a diagram leaves it empty.
        /// </summary>
        private void DrawDiagram()
        {
            Diagram.Children.Clear();
            _components.Clear();
            CircuitDiagram diagram = _wrapper.CircuitDiagramInfo;
            if (diagram == null)
            {
                return;
            }
            double width = 0;
            double height = 0;
            foreach (CircuitComponent component in diagram.Components)
            {
                DrawComponent drawComponent = new DrawComponent(Resources, Diagram, component, _scale);
                _components.Add(drawComponent);
                width = System.Math.Max(width, drawComponent.ComponentRect.Right * _scale);
                height = System.Math.Max(height, drawComponent.ComponentRect.Bottom * _scale);
            }
            foreach (Connection connection in diagram.Connections)
            {
                new DrawConnection(Resources, Diagram, connection, _scale);
            }
            // The canvas takes the diagram's size so the scroll viewer can reach all of it.
            Diagram.Width = width + 40;
            Diagram.Height = height + 40;
        }
    }
}
