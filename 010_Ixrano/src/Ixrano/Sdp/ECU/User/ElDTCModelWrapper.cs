using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Measurement;
using Ixrano.Sdp.NavigationFramework;
using NU = Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// The wrapper of the DTC view: reads and erases the DTCs of the selected control unit through
    /// its native model, with freeze frames, read-status DTCs and printing.
    /// </summary>
    public class ElDTCModelWrapper : NU.ModelWrapper
    {
        private readonly ObservableCollection<IDTC> _currentDTCs = new ObservableCollection<IDTC>();
        private readonly ObservableCollection<IDTC> _currentDTCsArea2 = new ObservableCollection<IDTC>();

        public ObservableCollection<IDTC> CurrentDTCs
        {
            get { return _currentDTCs; }
        }

        public ObservableCollection<IDTC> CurrentDTCsArea2
        {
            get { return _currentDTCsArea2; }
        }

        /// <summary>
        /// The native model that receives for this wrapper.
        /// </summary>
        protected unsafe void* Model
        {
            get { return _receiver; }
        }

        /// <summary>
        /// Called by the native model once it is set up: the DTCs it holds are shown.
        /// </summary>
        public void Initialized()
        {
            Fill(_currentDTCs, 1);
        }

        public unsafe void ReadDTCs()
        {
            Module1.ReadElDtcs(Model, 1);
            Fill(_currentDTCs, 1);
        }

        public unsafe void ReadDTCsArea2()
        {
            Module1.ReadElDtcs(Model, 2);
            Fill(_currentDTCsArea2, 2);
            EventManager.Invoke("ECU.ReadDTCArea2Done", this, new GenericEventArgs<string>(string.Empty));
        }

        public unsafe void EraseDTCs()
        {
            Module1.EraseElDtcs(Model);
            Fill(_currentDTCs, 1);
        }

        public unsafe bool HasReadStatusDTCs()
        {
            return Module1.HasReadStatusDtcs(Model);
        }

        public unsafe ArrayList GetReadStatusDTCs()
        {
            return new ArrayList(Module1.GetReadStatusDtcNames(Model));
        }

        public unsafe IList<string> GetAllDTCs()
        {
            return Module1.GetAllDtcNames(Model);
        }

        public unsafe void ShowReadStatusDTCWindow(string dtcName)
        {
            Module1.ShowReadStatusDtc(Model, dtcName);
        }

        /// <summary>
        /// The freeze frame signals of the DTC by name.
        /// </summary>
        public unsafe Dictionary<string, IMeasurement> ReadFreezeFrame(IDTC dtc)
        {
            IMeasurementFactory factory = new Factory<IMeasurementFactory>().Get();
            Dictionary<string, IMeasurement> signals = new Dictionary<string, IMeasurement>();
            foreach (KeyValuePair<string, IntPtr> signal in Module1.ReadFreezeFrame(Model, (ecu.IDtc*)dtc.NativePtr.ToPointer()))
            {
                signals[signal.Key] = factory.Marshal<IMeasurement>(signal.Value);
            }
            return signals;
        }

        /// <summary>
        /// The circuit navigations offered for the DTC's IOs.
        /// </summary>
        public unsafe ObservableCollection<INavigation> GetMenuList(IDTC dtc)
        {
            ObservableCollection<INavigation> menus = new ObservableCollection<INavigation>();
            INavigationFrameworkFactory factory = new Factory<INavigationFrameworkFactory>().Get();
            foreach (IntPtr navigation in Module1.GetDtcNavigations(Model, (ecu.IDtc*)dtc.NativePtr.ToPointer()))
            {
                menus.Add(factory.Marshal<INavigation>(navigation));
            }
            return menus;
        }

        public unsafe void PrintDTCs(ICollection<IDTC> dtcs)
        {
            Module1.PrintElDtcs(Model);
        }

        private unsafe void Fill(ObservableCollection<IDTC> dtcs, int area)
        {
            dtcs.Clear();
            foreach (IntPtr dtc in Module1.GetElDtcs(Model, area))
            {
                dtcs.Add(DTC.Marshal((ecu.IDtc*)dtc.ToPointer()));
            }
        }
    }
}
