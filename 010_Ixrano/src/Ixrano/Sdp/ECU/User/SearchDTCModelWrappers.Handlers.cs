using System;
using System.Collections.Generic;

namespace Ixrano.Sdp.ECU.User
{
    public partial class ECUSearchDTCModelWrapper
    {
        /// <summary>
        /// Called by the native model once it is set up.
        /// </summary>
        public void Initialized()
        {
            _ecuDictionary = new Dictionary<string, List<string>>();
            SubscribeForExternalEvents();
        }

        /// <summary>
        /// Takes the control unit families with their units from the handler's ECU list.
        /// </summary>
        private unsafe void ParseECUList(ecu.ent.ECUListRequestHandler* handler)
        {
            _ecuDictionary.Clear();
            foreach (KeyValuePair<string, string> ecu in Module1.GetEcuList(handler))
            {
                if (!_ecuDictionary.ContainsKey(ecu.Key))
                {
                    _ecuDictionary[ecu.Key] = new List<string>();
                }
                _ecuDictionary[ecu.Key].Add(ecu.Value);
            }
        }

        /// <summary>
        /// The menu opens the search: the ECU list is requested from the native handler.
        /// </summary>
        private unsafe void MenuSearchDTCClicked(object sender, EventArgs e)
        {
            Module1.RequestEcuList(_ecuRequestHandler);
        }

        /// <summary>
        /// The search window was closed: the native model ends the search.
        /// </summary>
        public unsafe void SearchDialogClosed()
        {
            Module1.SearchDtcDialogClosed((void*)_receiver);
        }

        /// <summary>
        /// The native model shows the fault codes of the control unit with this article number.
        /// </summary>
        public unsafe void ArticleNumberSelectionChanged(string articleNumber)
        {
            Module1.SearchDtcArticleNumberChanged((void*)_receiver, articleNumber);
        }
    }

    public partial class ECUSearchDTCVehicleModelWrapper
    {
        /// <summary>
        /// The menu opens the search over the control units of the vehicle.
        /// </summary>
        private void MenuSearchDTCVehicleClicked(object sender, EventArgs e)
        {
            ShowDialog();
        }

        /// <summary>
        /// The search window was closed by the user: the native model ends the search.
        /// </summary>
        public unsafe void SearchDialogClosed()
        {
            Module1.SearchVehicleDtcDialogClosed((void*)_receiver);
        }

        /// <summary>
        /// The native model shows the fault codes of the vehicle's control unit with this article
        /// number.
        /// </summary>
        public unsafe void ArticleNumberChanged(string articleNumber)
        {
            Module1.SearchVehicleDtcArticleNumberChanged((void*)_receiver, articleNumber);
        }
    }

    public partial class MenuSearchDTCModelWrapper
    {
        private unsafe void SearchVehicleDTCClicked(object sender, EventArgs e)
        {
            Module1.ShowSearchVehicleDtc((void*)_receiver);
        }
    }

    public partial class ServerTestModelWrapper
    {
        /// <summary>
        /// Lists the server tests of the selected server.
        /// </summary>
        private unsafe void OnServerSelectionChanged(object sender, Ixrano.Sdp.EventBroker.GenericEventArgs<IntPtr> e)
        {
            _serverTestList.Clear();
            int sortOrder = 0;
            foreach (KeyValuePair<string, IntPtr> test in Module1.GetServerTests((ecu.IServer*)e.Value.ToPointer()))
            {
                _serverTestList.Add(new ServerItem(sortOrder++, test.Key, (ecu.ent.GuidedMethod*)test.Value.ToPointer()));
            }
        }

        public unsafe string GetPurposeFor(ServerItem item)
        {
            return ToManagedString(Module1.GetPurpose(Module1.GetGuidedMethodType(item.GuidedMethod)));
        }

        public unsafe string GetExplanationFor(ServerItem item)
        {
            return ToManagedString(Module1.GetExplanation(Module1.GetGuidedMethodType(item.GuidedMethod)));
        }

        public unsafe string GetProcedureFor(ServerItem item)
        {
            return ToManagedString(Module1.GetProcedure(Module1.GetGuidedMethodType(item.GuidedMethod)));
        }

        /// <summary>
        /// Starts the guided method of the server test, as Calibration.startGuide does.
        /// </summary>
        public unsafe void StartServerTest(ServerItem item)
        {
            Module1.Start(Module1.GetGuidedMethodType(item.GuidedMethod));
        }

        private static unsafe string ToManagedString(std.ArrayBuffer* text)
        {
            uint length = Module1.GetLength(text);
            if (length > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
            }
            return new string(Module1.GetChars(text), 0, (int)length);
        }
    }

    public partial class AdjustECUModelWrapper
    {
        /// <summary>
        /// Lists the calibrations of the selected server.
        /// </summary>
        private unsafe void UpdateProperties()
        {
            _AdjustableList.Clear();
            foreach (IntPtr calibration in Module1.GetCalibrations(_server))
            {
                _AdjustableList.Add(new Calibration((ecu.ent.GuidedMethod*)calibration.ToPointer()));
            }
        }

        private string GetLocalizableString(string key)
        {
            return Ixrano.Sdp.UserFramework.UI.UIResources.Get<string>("ECU", key);
        }
    }

    public partial class ReadStatusDTCModelWrapper
    {
        internal unsafe ecu.usr.ReadStatusDTCModel* Model
        {
            get { return _model; }
            set { _model = value; }
        }

        private unsafe void fe_getStatusDtcResult(ecu.usr.ReadStatusDTCModel* model, bool all)
        {
            Module1.GetStatusDtcResult(model, all);
        }
    }
}
