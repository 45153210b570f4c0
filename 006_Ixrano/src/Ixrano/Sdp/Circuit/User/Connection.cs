using System.Collections;

namespace Ixrano.Sdp.Circuit.User
{
    /// <summary>
    /// One wire of the diagram: its routed points (System.Windows.Point, model units), its
    /// tooltip text and whether an S-order affects it.
    /// </summary>
    public class Connection
    {
        private ArrayList _points = new ArrayList();
        private string _info = string.Empty;
        private bool _isAffectedBySOrder;

        public ArrayList Points
        {
            get { return _points; }
        }

        public string Info
        {
            get { return _info; }
            set { _info = value; }
        }

        public bool IsAffectedBySOrder
        {
            get { return _isAffectedBySOrder; }
            set { _isAffectedBySOrder = value; }
        }
    }
}
