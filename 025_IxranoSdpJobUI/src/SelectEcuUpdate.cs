/*
 * Shows a window of ECU update groups and records the user's choice in the wrapper. Initialize
 * stores the wrapper and fills EcuUpdateCollection from its updates, copying each dependent update
 * into an EcuUpdateItem. The campaign button command is always enabled and takes a group as its
 * parameter. If the group or wrapper is missing, the window closes; otherwise the group's
 * selectable update ID is stored and the dialog result is set to true.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixrano.Sdp.Job.User;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.Job.UI
{
    public partial class SelectEcuUpdate : Window, IView
    {
        private SelectEcuUpdateWrapper _wrapper;
        private readonly ObservableCollection<EcuUpdateData> _ecuUpdateCollection = new ObservableCollection<EcuUpdateData>();
        public SelectEcuUpdate()
        {
            // The title is set before InitializeComponent, so a title set in markup would replace
            // it.
            Title = UIResources.Get<string>("Job", "SelectEcuUpdateTitle");

            InitializeComponent();
        }

        public ObservableCollection<EcuUpdateData> EcuUpdateCollection { get { return _ecuUpdateCollection; } }

        public void Initialize(IModelWrapper wrapper)
        {
            // The wrapper must be a SelectEcuUpdateWrapper, because the cast yields null otherwise
            // and PopulateEcuUpdates reads it at once.
            _wrapper = wrapper as SelectEcuUpdateWrapper;
            PopulateEcuUpdates();
        }

        public void ModelLoaded()
        {
        }

        public void ViewClosing()
        {

        }

        private void PopulateEcuUpdates()
        {
            foreach (var ecuUpdate in _wrapper.getEcuUpdates())
            {
                EcuUpdateData data = new EcuUpdateData();
                foreach (var dependantEcu in ecuUpdate.DependantEcuUpdates)
                {
                    var update = new EcuUpdateItem
                                     {
                                         CampaignNo = dependantEcu.CampaignNo,
                                         Description = dependantEcu.Description,
                                         EcuFamily = dependantEcu.EcuFamily,
                                         EcuUpdateId = dependantEcu.EcuUpdateId,
                                         Header = dependantEcu.Header,
                                         Index = dependantEcu.Index,
                                         Priority = dependantEcu.Priority,
                                         Type = dependantEcu.Type
                                     };
                    // If several dependent updates are selectable, the last one wins; if none is,
                    // SelectableUpdate stays null.
                    if (dependantEcu.IsSelectable)
                        data.SelectableUpdate = update;

                    data.DependantUpdates.Add(update);
                }
                _ecuUpdateCollection.Add(data);
            }
        }

        /// <summary>
        /// Makes the ContentPresenter that hosts a header template's Border stretch to the full
        /// width; any other sender is ignored.
        /// </summary>
        private void OnStretchedHeaderTemplateLoaded(object sender, RoutedEventArgs e)
        {
            var border = sender as Border;
            if (border == null)
                return;
            var contentPresenter = border.TemplatedParent as ContentPresenter;
            if (contentPresenter == null)
                return;
            contentPresenter.HorizontalAlignment = HorizontalAlignment.Stretch;
        }

        private void CampaignButtonCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CampaignButtonExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var ecu = e.Parameter as EcuUpdateData;
            if (ecu == null || _wrapper == null)
            {
                Close();
                return;
            }

            _wrapper.SelectedEcuUpdate = ecu.SelectableUpdate.EcuUpdateId;
            // Setting DialogResult on a window shown with ShowDialog closes it and returns true to
            // the caller.
            DialogResult = true;
        }
    }
}
