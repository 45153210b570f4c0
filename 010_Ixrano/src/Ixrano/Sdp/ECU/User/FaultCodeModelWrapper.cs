using System;
using System.Collections.Generic;
using Ixrano.Sdp.EventBroker;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// The wrapper of the fault code list: the DTCs read from the control unit, or with
    /// isDynamic false the static fault codes the unit can set.
    /// </summary>
    public class FaultCodeModelWrapper : ElDTCModelWrapper
    {
        private readonly bool _isDynamic;

        public FaultCodeModelWrapper(bool isDynamic)
        {
            _isDynamic = isDynamic;
            EventManager.Event<GenericEventArgs<List<IntPtr>>>("ECU.ShowUfDTCList").Activated += ShowUfDTCList;
        }

        public bool IsDynamic
        {
            get { return _isDynamic; }
        }

        public System.Collections.ObjectModel.ObservableCollection<IDTC> CurrentDTCsUF
        {
            get { return CurrentDTCs; }
        }

        /// <summary>
        /// The DTCs (native ecu::IDtc pointers) of the user function selected in the product,
        /// handed on by the user function component's DTC wrapper.
        /// </summary>
        private unsafe void ShowUfDTCList(object sender, GenericEventArgs<List<IntPtr>> e)
        {
            CurrentDTCsUF.Clear();
            // The relay hands a null list on as it came: it shows no DTCs.
            if (e.Value == null)
            {
                return;
            }
            foreach (IntPtr dtc in e.Value)
            {
                CurrentDTCsUF.Add(DTC.Marshal((ecu.IDtc*)dtc.ToPointer()));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                EventManager.Event<GenericEventArgs<List<IntPtr>>>("ECU.ShowUfDTCList").Activated -= ShowUfDTCList;
            }
            base.Dispose(disposing);
        }
    }
}
