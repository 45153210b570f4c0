/*
 * Wraps one native common control unit handle for callers that work with integer result codes.
 * Each call resolves the handle to its managed Ecu through Objects.Get and forwards to it, and
 * most calls pass the returned code through Done, which stores it in _errorStatus as well as
 * returning it. Objects handed back, such as user data, duty cycles and finger print blocks, are
 * new native handles made with Objects.New around managed objects. IcsUserData and IcsSops
 * arguments are refreshed after any call that may change them. The unit's identity and its IO and
 * value name lists are read once, in the constructor.
 */
using System.Collections.Generic;
using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsCommonEcu
    {
        public unsafe IcsCommonEcu(ICS_CommonECU* commonEcu)
            : base((ICS_DefaultECU*)commonEcu)
        {
            // The base class gets the same pointer cast to the default ECU type. The name lists
            // are captured once here, so GetAllIoNames and GetAllValueNames return these same list
            // objects rather than fresh ones.
            _commonEcu = commonEcu;
            Ecu ecu = Native;
            _canAddress = ecu.Unit.Address;
            _familyName = ecu.Unit.Family;
            _ecuName = ecu.Unit.Name;
            _allIoNames = ecu.IoNames();
            _allValueNames = ecu.ValueNames();
        }

        private Ecu Native
        {
            // Resolved anew on every access, so each call reaches the managed Ecu currently mapped
            // to _commonEcu.
            get { unsafe { return (Ecu)Objects.Get(_commonEcu); } }
        }

        public int ReadProgress(string functionName, out string result, string parameters)
        {
            // Reorders the arguments for the native call, and its code is returned without passing
            // through Done.
            return Native.ReadProgress(functionName, parameters, out result);
        }

        public List<string> GetAllIoNames() { return _allIoNames; }
        public List<string> GetAllValueNames() { return _allValueNames; }

        public unsafe int GetIO(string name, ref IcsUserData userData)
        {
            // The code reported is the native LastError after the lookup. When no entry has that
            // name, userData stays as the caller passed it.
            UserData data = Native.GetIO(name);
            if (data != null)
                userData = new IcsUserData(Objects.New<ICS_UserData>(data));
            return Done(Native.LastError.Code);
        }

        public unsafe int GetValue(string name, ref IcsUserData userData)
        {
            UserData data = Native.GetValue(name);
            if (data != null)
                userData = new IcsUserData(Objects.New<ICS_UserData>(data));
            return Done(Native.LastError.Code);
        }

        public List<string> GetIOFunctions(IcsUserData userData) { return Functions(Native.Unit.IOs, userData); }
        public List<string> GetValueFunctions(IcsUserData userData) { return Functions(Native.Unit.Values, userData); }

        /// <summary>
        /// Read for every entry, Control for writable ones, and Reset for writable outputs.
        /// </summary>
        private List<string> Functions(Dictionary<string, UserData> table, IcsUserData userData)
        {
            List<string> functions = new List<string>();
            UserData data;
            // Lookup is by userData.Name, and an unknown name gives an empty list. For example, a
            // writable IO yields Read, Control and Reset, a writable value yields Read and
            // Control, and a read-only entry yields only Read.
            if (!table.TryGetValue(userData.Name, out data))
                return functions;
            functions.Add("Read");
            if (data.Writable)
                functions.Add("Control");
            // A reference comparison with the IO table is what tells IOs from values here.
            if (data.Writable && table == Native.Unit.IOs)
                functions.Add("Reset");
            return functions;
        }

        public int ReadIO(IcsUserData userData) { return Read(Native.ReadIO(userData.Native), userData); }
        public int ReadValue(IcsUserData userData) { return Read(Native.ReadValue(userData.Native), userData); }
        /// <summary>
        /// Store runs before the native update, and Read then refreshes the same object, so the
        /// caller's edits go out first and the answer comes back into it.
        /// </summary>
        public int UpdateIO(IcsUserData userData) { userData.Store(); return Read(Native.UpdateIO(userData.Native), userData); }
        public int WriteValue(IcsUserData userData) { userData.Store(); return Read(Native.WriteValue(userData.Native), userData); }
        public int ResetIO(IcsUserData userData) { return Read(Native.ResetIO(userData.Native), userData); }
        public int ResetAllIO() { return Done(Native.ResetAllIO()); }

        private int Read(int result, IcsUserData userData)
        {
            // Refresh runs whatever result the native call gave, before the code is recorded.
            userData.Refresh();
            return Done(result);
        }

        public int ResetEcu(string resetType) { return Done(Native.Reset(resetType)); }
        public int GetServerExecutingMode(out int mode) { return Done(Native.GetServerExecutingMode(out mode)); }
        public int ReadMode(string functionName, string parameters, out string result) { return Done(Native.ReadMode(functionName, parameters, out result)); }

        /// <summary>
        /// The code of the last failed function, 0 when the last call succeeded.
        /// </summary>
        public int LastErrorInFunction() { return Native.LastError.Code; }

        public void GetErrorInfo(out IcsError errorInfo)
        {
            errorInfo = IcsError.From(Native);
        }

        public int ReadStatistics() { return Done(Native.ReadStatistics()); }

        /// <summary>
        /// Ids of the duty cycle variables the last ReadStatistics read; null before that.
        /// </summary>
        public List<string> AllReadDutyCycleVariableIds
        {
            get { return Native.ReadDutyCycleIds; }
        }

        public unsafe int GetDutyCycleVariable(string id, out IcsDutyCycleVariable variable)
        {
            DutyCycle dutyCycle;
            // The id is looked up in the unit's duty cycle table. A hit gets a new native handle,
            // and a miss leaves variable null.
            variable = Native.Unit.DutyCycles.TryGetValue(id, out dutyCycle) ? new IcsDutyCycleVariable(Objects.New<ICS_DutyCycleVariable>(dutyCycle)) : null;
            // This code is not recorded through Done.
            return variable != null ? 0 : Result.Missing;
        }

        public List<string> AllFingerPrints
        {
            // One section name per finger print block, in the unit's list order.
            get { return Native.Unit.FingerPrints.ConvertAll(b => b.Section); }
        }

        public unsafe int ReadFingerPrint(string section, ref IcsUserDataBlock userDataBlock)
        {
            UserDataBlock block;
            // The code is recorded before the block is checked, and userDataBlock is replaced only
            // when the native call handed back a block.
            int result = Done(Native.ReadFingerPrint(section, out block));
            if (block != null)
                userDataBlock = new IcsUserDataBlock(Objects.New<ICS_UserDataBlock>(block));
            return result;
        }

        private static unsafe Sops SopsOf(IcsSops sops)
        {
            return (Sops)Objects.Get(sops.getNative());
        }

        public int ReadProperties(ref IcsSops sops, ref IcsUserDataBlock userInput)
        {
            // sops is refreshed whatever code the read returns.
            int result = Done(Native.ReadProperties(SopsOf(sops)));
            sops.Refresh();
            return result;
        }

        public int WriteProperties(ref IcsSops sops, ref IcsUserDataBlock userInput, string mode)
        {
            return Done(Native.WriteProperties(SopsOf(sops), mode));
        }

        public unsafe int AdjustProperties(ref IcsSops sops, ref IcsUserDataBlock userInput)
        {
            UserDataBlock adjusted;
            int result = Done(Native.AdjustProperties(SopsOf(sops), out adjusted));
            // userInput is replaced with a wrapper around adjusted on every path, then sops is
            // refreshed.
            userInput = new IcsUserDataBlock(Objects.New<ICS_UserDataBlock>(adjusted));
            sops.Refresh();
            return result;
        }

        /// <summary>
        /// Fills the caller's SOPS with the one the unit holds.
        /// </summary>
        public int ReadSOPSData(ref IcsSops sops)
        {
            Sops read;
            int result = Done(Native.ReadSopsData(out read));
            if (read != null)
            {
                // The caller's native SOPS is emptied and refilled entry by entry rather than
                // swapped for read, so handles and wrappers that already point at it keep pointing
                // at it. When read is null, the caller's SOPS is left as it was.
                Sops filled = SopsOf(sops);
                filled.Ecus.Clear();
                filled.Xpcs.Clear();
                filled.Reconfigs.Clear();
                filled.Info.Clear();
                foreach (KeyValuePair<byte, SopsEcu> ecu in read.Ecus)
                    filled.Ecus.Add(ecu.Key, ecu.Value);
                foreach (KeyValuePair<string, Xpc> xpc in read.Xpcs)
                    filled.Xpcs.Add(xpc.Key, xpc.Value);
                filled.Reconfigs.AddRange(read.Reconfigs);
                foreach (KeyValuePair<string, string> info in read.Info)
                    filled.Info.Add(info.Key, info.Value);
                sops.Refresh();
            }
            return result;
        }

        public int WriteSOPSData(IcsSops sops) { return Done(Native.WriteSopsData(SopsOf(sops))); }
        public int EraseSOPSData() { return Done(Native.EraseSopsData()); }

        private int Done(int result)
        {
            // _errorStatus holds the code of the latest call routed through here.
            _errorStatus = result;
            return result;
        }
    }
}
