using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Circuit.User
{
    /// <summary>
    /// This exposes the diagram to the viewer. The diagram is read-only from outside, while callers
    /// can set the header menu text.
    /// </summary>
    public class CircuitDiagramViewerModelWrapper : ModelWrapper
    {
        private CircuitDiagram _circuitDiagramInfo;

        /// <summary>
        /// The diagram the native viewer model (the receiver) has placed, held there through a
        /// GCHandle; null while the model holds none.
        /// </summary>
        public unsafe CircuitDiagram CircuitDiagramInfo
        {
            get
            {
                if (_receiver != null)
                {
                    CircuitDiagram diagram = Module1.GetDiagramTarget(Module1.GetViewerDiagram((Circuit2.User2.CircuitDiagramViewerModel*)_receiver));
                    if (diagram != _circuitDiagramInfo)
                    {
                        SetCircuitDiagram(diagram);
                    }
                }
                return _circuitDiagramInfo;
            }
        }

        /// <summary>
        /// Takes the diagram and gives each component its type: a primary ECU server of the
        /// diagram is an ECU, a component with a connector type a connector, any other a component.
        /// </summary>
        internal void SetCircuitDiagram(CircuitDiagram diagram)
        {
            _circuitDiagramInfo = diagram;
            if (diagram == null)
            {
                return;
            }
            foreach (CircuitComponent component in diagram.Components)
            {
                if (diagram.PrimaryECUServers.Contains(component.Name))
                {
                    component.setType(CircuitComponent.ComponentType.ECU);
                }
                else if (component.getConnectorType() != CircuitComponent.ConnectorType.CONN_NONE)
                {
                    component.setType(CircuitComponent.ComponentType.CONNECTOR);
                }
                else
                {
                    component.setType(CircuitComponent.ComponentType.COMPONENT);
                }
            }
        }
		
	    private string _headerMenuItem;

        public string HeaderMenuItem
        {
            get
            {
                return _headerMenuItem;
            }

            set
            {
                _headerMenuItem = value;
            }
        }

        private unsafe UserFramework2.IWorkspace* _popup;
    }

}
