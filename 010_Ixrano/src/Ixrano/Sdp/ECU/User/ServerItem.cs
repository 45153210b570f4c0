using ecu.ent;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// Model object. Wrapper for GuidedMethod.
    /// </summary>
    public class ServerItem
    {
        private int _sortOrder;
        private string _name;
        /// <summary>
        /// This holds a native pointer without owning it. The object it points to must outlive this
        /// item.
        /// </summary>
        unsafe private ecu.ent.GuidedMethod* _gm;

        /// <summary>
        /// Constructor.
        /// </summary>
        public unsafe ServerItem(int sortOrder, string name, ecu.ent.GuidedMethod* gm)
        {
            _sortOrder = sortOrder;
            _name = name;
            _gm = gm;
        }

        /// <summary>
        /// Gets sort order.
        /// </summary>
        public int SortOrder
        {
            get { return this._sortOrder; }
        }

        /// <summary>
        /// Gets name.
        /// </summary>
        public string Name
        {
            get {return this._name;}
        }

        /// <summary>
        /// Gets the guided method.
        /// </summary>
        unsafe public ecu.ent.GuidedMethod* GuidedMethod
        {
            get { return this._gm; }
        }
    }
}
