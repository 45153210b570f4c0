/*
 * Turns the native objects that selection events carry into plain description objects for the
 * views. Each SelectionChanged handler casts the event's IntPtr to its native type, reads the
 * texts through Module1 by key, and pairs them with localized labels from the ECU resource
 * section. The control unit wrapper also keeps the last selected unit for printing, and the
 * complete-code wrapper refills its list from its native receiver.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework.UI;
using NU = Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// Description of the selected control unit: its texts with their localized labels.
    /// </summary>
    public class ECUInfo
    {
        public string PurposePresentation { get; set; }
        public string ExplanationPresentation { get; set; }
        /// <summary>
        /// Each property ending in Text holds a localized label from ECUDescModelWrapper.Text, and
        /// the property after it holds the control unit's value for that label; purpose and
        /// explanation come without labels.
        /// </summary>
        public string CompleteNoText { get; set; }
        public string VehicleManSparePartNo { get; set; }
        public string SystemNameText { get; set; }
        public string SystemNameOrEngineType { get; set; }
        public string VinText { get; set; }
        public string VehicleIdNo { get; set; }
        public string VehicleManECUhwNoText { get; set; }
        public string VehicleManECUhwNo { get; set; }
        public string VehicleManECUswNoText { get; set; }
        public string VehicleManECUswNo { get; set; }
        public string VehicleManECUswVerNoText { get; set; }
        public string VehicleManECUswVerNo { get; set; }
        public string ECUManufactoringSerialNoText { get; set; }
        public string ECUManufactoringSerialNo { get; set; }
        public string SystemSuppECUswVerNoText { get; set; }
        public string SystemSuppECUswVerNo { get; set; }
    }

    public class ECUFamilyInfo
    {
        /// <summary>
        /// The Text properties are labels from the ECU resources; the Presentation properties are
        /// the family's own texts.
        /// </summary>
        public string PurposeText { get; set; }
        public string PurposePresentation { get; set; }
        public string ExplanationText { get; set; }
        public string ExplanationPresentation { get; set; }
    }

    public class ServerInfo
    {
        public string PurposePresentation { get; set; }
        public string ExplanationPresentation { get; set; }
    }

    public class SearchCompleteCodeEcuItem
    {
        public string ArticleNumber { get; set; }
        public string FamilyName { get; set; }
    }

    /// <summary>
    /// Shows the description of the control unit selected in the product.
    /// </summary>
    public class ECUDescModelWrapper : NU.ModelWrapper
    {
        /// <summary>
        /// The control unit of the last ECUSelectionChanged; it stays null until the first
        /// selection and is what PrintEcuDescription hands on.
        /// </summary>
        private unsafe ecu.IECU* _ecu;

        public unsafe ECUInfo ECUSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            // Stored before the texts are read, so a later print uses the unit now shown.
            _ecu = (ecu.IECU*)e.Value.ToPointer();
            return new ECUInfo
            {
                PurposePresentation = Module1.GetEcuText(_ecu, "Purpose"),
                ExplanationPresentation = Module1.GetEcuText(_ecu, "Explanation"),
                CompleteNoText = Text("CompleteNoText"),
                VehicleManSparePartNo = Module1.GetEcuText(_ecu, "VehicleManSparePartNo"),
                SystemNameText = Text("SystemNameText"),
                SystemNameOrEngineType = Module1.GetEcuText(_ecu, "SystemNameOrEngineType"),
                VinText = Text("VinText"),
                VehicleIdNo = Module1.GetEcuText(_ecu, "VehicleIdNo"),
                VehicleManECUhwNoText = Text("VehicleManECUhwNoText"),
                VehicleManECUhwNo = Module1.GetEcuText(_ecu, "VehicleManECUhwNo"),
                VehicleManECUswNoText = Text("VehicleManECUswNoText"),
                VehicleManECUswNo = Module1.GetEcuText(_ecu, "VehicleManECUswNo"),
                VehicleManECUswVerNoText = Text("VehicleManECUswVerNoText"),
                VehicleManECUswVerNo = Module1.GetEcuText(_ecu, "VehicleManECUswVerNo"),
                ECUManufactoringSerialNoText = Text("ECUManufactoringSerialNoText"),
                ECUManufactoringSerialNo = Module1.GetEcuText(_ecu, "ECUManufactoringSerialNo"),
                SystemSuppECUswVerNoText = Text("SystemSuppECUswVerNoText"),
                SystemSuppECUswVerNo = Module1.GetEcuText(_ecu, "SystemSuppECUswVerNo")
            };
        }

        public unsafe void PrintEcuDescription()
        {
            // The native side gets both the model this wrapper is bound to and the control unit
            // selected last.
            Module1.PrintEcuDescription((void*)_receiver, _ecu);
        }

        internal static string Text(string key)
        {
            // Reads the key from the "ECU" resource section; the family wrapper calls this too, so
            // its labels come from the same section.
            return UIResources.Get<string>("ECU", key);
        }
    }

    /// <summary>
    /// Shows the description of the control unit family selected in the product.
    /// </summary>
    public class ECUFamilyDescModelWrapper : NU.ModelWrapper
    {
        public unsafe ECUFamilyInfo ECUFamilySelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            // The family arrives as an untyped pointer and is handed to Module1 as one.
            void* family = e.Value.ToPointer();
            return new ECUFamilyInfo
            {
                PurposeText = ECUDescModelWrapper.Text("PurposeText"),
                PurposePresentation = Module1.GetEcuFamilyText(family, "Purpose"),
                ExplanationText = ECUDescModelWrapper.Text("ExplanationText"),
                ExplanationPresentation = Module1.GetEcuFamilyText(family, "Explanation")
            };
        }
    }

    /// <summary>
    /// Shows the description of the server selected in the product.
    /// </summary>
    public class ServerDescModelWrapper : NU.ModelWrapper
    {
        public unsafe ServerInfo ServerSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            ecu.IServer* server = (ecu.IServer*)e.Value.ToPointer();
            return new ServerInfo
            {
                PurposePresentation = Module1.GetServerText(server, "Purpose"),
                ExplanationPresentation = Module1.GetServerText(server, "Explanation")
            };
        }
    }

    /// <summary>
    /// Lists the control units with their article numbers for the complete code search.
    /// </summary>
    public class SearchCompleteCodeModelWrapper : NU.ModelWrapper
    {
        /// <summary>
        /// The list object itself is never replaced, so a binding keeps the same instance while
        /// Initialized refills it.
        /// </summary>
        private readonly List<SearchCompleteCodeEcuItem> _items = new List<SearchCompleteCodeEcuItem>();

        public List<SearchCompleteCodeEcuItem> SearchCompleteCodeEcuItemList
        {
            get { return _items; }
        }

        /// <summary>
        /// Called by the native model once it is set up with the control units it found.
        /// </summary>
        public unsafe void Initialized()
        {
            // Clearing first makes a repeated call replace the items instead of adding to them.
            _items.Clear();
            // Each pair gives an article number as key and its family name as value.
            foreach (KeyValuePair<string, string> ecu in Module1.GetCompleteCodeEcus((void*)_receiver))
            {
                _items.Add(new SearchCompleteCodeEcuItem { ArticleNumber = ecu.Key, FamilyName = ecu.Value });
            }
        }
    }

    /// <summary>
    /// The wrapper of the fingerprint view; the view shows what AdjustECU raises.
    /// </summary>
    public class FingerPrintModelWrapper : NU.ModelWrapper
    {
    }
}
