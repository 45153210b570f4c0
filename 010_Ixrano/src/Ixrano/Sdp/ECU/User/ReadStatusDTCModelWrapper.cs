/*
 * Wraps a native read-status DTC model and exposes the DTC names as an observable collection for
 * binding, disposing through the base wrapper. GetDTCCollection asks the native side for the
 * status DTC result, and AddDTC appends one name to the collection.
 */
using UF = Ixrano.Sdp.UserFramework;
using UI = Ixrano.Sdp.UserFramework.UI;
using Ixrano.Sdp.LogHandler;
using NU = Ixrano.Sdp.UserFramework.User;
using Ixrano.Sdp.ApplicationFramework;
using System.Collections.ObjectModel;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    ///The wrapper class
    /// </summary>
    public partial class ReadStatusDTCModelWrapper : NU.ModelWrapper
    {
        private unsafe ecu.usr.ReadStatusDTCModel* _model = null;
        private ObservableCollection<string> _DTCCollection;
        private string _header;

        #region Initialize
        private void InstantiateFields()
        {
       }
        #endregion

        #region HelperMethods
        public unsafe void GetDTCCollection()
        {
            fe_getStatusDtcResult(Model, false);
        }
 
        public void AddDTC(string dtcname)
        {
            // Adding to the ObservableCollection raises CollectionChanged, so views bound to DTC
            // update with each new name; duplicate names are kept.
            _DTCCollection.Add(dtcname);
        }

        #endregion

        #region Members

        public ObservableCollection<string> DTC
        {
            get { return _DTCCollection; }
        }

        #endregion

        public override void ViewClosing()
        {
        }


        private void SubscribeForExternalEvents()
        {
        }


        private void UnsubscribeForExternalEvents()
        {
        }

        #region Destructor
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Base disposal sits in a finally block, so it still runs if the try block throws.
                try { } finally { base.Dispose(true); }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion
    }
}
