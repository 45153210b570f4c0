using System;
using System.Collections.Generic;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Job.User
{
    /// <summary>
    /// Model wrapper of the campaign view: the campaign's steps, told to every campaign view
    /// through the static StepDescriptionChanged.
    /// </summary>
    public class CampaignJobModelWrapper : ModelWrapper
    {
        readonly List<string> _stepDescriptions;
        int _step = -1;

        public static event EventHandler<GenericEventArgs<string>> StepDescriptionChanged;

        /// <param name="stepDescriptions">The HTML description of each step, in order</param>
        public CampaignJobModelWrapper(List<string> stepDescriptions)
        {
            _stepDescriptions = stepDescriptions;
        }

        /// <summary>Moves on to the next step and shows its description; after the last step nothing changes</summary>
        public void StartCampaign()
        {
            if (_step + 1 >= _stepDescriptions.Count)
            {
                return;
            }
            _step++;
            EventHandler<GenericEventArgs<string>> handler = StepDescriptionChanged;
            if (handler != null)
            {
                handler(this, new GenericEventArgs<string>(_stepDescriptions[_step]));
            }
        }
    }

    /// <summary>
    /// Model wrapper of the generic dialog: its texts and buttons, and the button the user chose
    /// (StatusText FIRST_SELECTION, SECOND_SELECTION or THIRD_SELECTION).
    /// </summary>
    public class GenericDlgModelWrapper : ModelWrapper
    {
        public GenericDlgModelWrapper(string dialogHeader, string explanationText, string iconType, List<string> textBlocks, List<string> buttonTexts)
        {
            DialogHeader = dialogHeader;
            ExplanationText = explanationText;
            IconType = iconType;
            TextBlocks = textBlocks;
            ButtonTexts = buttonTexts;
        }

        public string DialogHeader { get; private set; }
        public string ExplanationText { get; private set; }
        public string IconType { get; private set; }
        public List<string> TextBlocks { get; private set; }
        public List<string> ButtonTexts { get; private set; }
        public string StatusText { get; set; }
    }

    /// <summary>One ECU update offered by SelectEcuUpdate, with the updates it depends on</summary>
    public class EcuUpdate
    {
        readonly List<DependantEcuUpdate> _dependantEcuUpdates = new List<DependantEcuUpdate>();

        public List<DependantEcuUpdate> DependantEcuUpdates
        {
            get { return _dependantEcuUpdates; }
        }
    }

    public class DependantEcuUpdate
    {
        public string Type { get; set; }
        public int Index { get; set; }
        public string EcuUpdateId { get; set; }
        public string EcuFamily { get; set; }
        public string Priority { get; set; }
        public string CampaignNo { get; set; }
        public string Header { get; set; }
        public string Description { get; set; }
        /// <summary>The update the user can choose for its group</summary>
        public bool IsSelectable { get; set; }
    }

    /// <summary>Model wrapper of SelectEcuUpdate: the updates offered and the id the user chose</summary>
    public class SelectEcuUpdateWrapper : ModelWrapper
    {
        readonly List<EcuUpdate> _ecuUpdates;

        public SelectEcuUpdateWrapper(List<EcuUpdate> ecuUpdates)
        {
            _ecuUpdates = ecuUpdates;
        }

        public List<EcuUpdate> getEcuUpdates()
        {
            return _ecuUpdates;
        }

        /// <summary>The EcuUpdateId chosen, null while none is chosen</summary>
        public string SelectedEcuUpdate { get; set; }
    }

    /// <summary>Model wrapper of the product snapshot information dialog: whether the user continues</summary>
    public class ProductSnapshotModelWrapper : ModelWrapper
    {
        /// <summary>null until the user answers</summary>
        public bool? Continued { get; private set; }

        public void ContinueProductSnapshotClicked()
        {
            Continued = true;
        }

        public void CancelProductSnapshotClicked()
        {
            Continued = false;
        }
    }
}
