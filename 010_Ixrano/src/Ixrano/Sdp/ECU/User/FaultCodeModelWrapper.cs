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
        }

        public bool IsDynamic
        {
            get { return _isDynamic; }
        }

        public System.Collections.ObjectModel.ObservableCollection<IDTC> CurrentDTCsUF
        {
            get { return CurrentDTCs; }
        }
    }
}
