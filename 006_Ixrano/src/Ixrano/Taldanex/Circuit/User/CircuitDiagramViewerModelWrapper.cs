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

        public CircuitDiagram CircuitDiagramInfo
        {
            get
            {
                return _circuitDiagramInfo;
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
