/*
 * A window that lists diagnostic trouble codes and shows the selected code's text as HTML in an
 * embedded browser. The constructor binds the list to the given collection and registers header
 * templates for each sortable column in headerDict. It then applies a default three-level sort
 * through GridViewSorting. A selection change builds HTML from the selected IDTC's text fields,
 * and closing resets the main window's cursor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.SDP3Extensions;
using System.Windows.Input;
using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Interaction logic for DTCViewArea2.xaml
    /// </summary>
    public partial class DTCViewArea2
    {
        /// <summary>
        /// Maps a bound property name to its ascending, descending and unsorted header templates.
        /// The keys must be unique because Dictionary.Add throws on a duplicate.
        /// </summary>
        private readonly Dictionary<String, DataTemplateContainer> headerDict = new Dictionary<String, DataTemplateContainer>();
        public DTCViewArea2(ICollection<IDTC> dtcList, bool? showDTCinHex)
        {
            InitializeComponent();
            // A null value is passed through unchanged to IsChecked.
            showHEX.IsChecked = showDTCinHex;
            _listView.ItemsSource = dtcList;

            // With the window as DataContext, list-level bindings resolve against this object,
            // while rows still bind to their own items.
            _listView.DataContext = this;
            // Requires Application.Current and its MainWindow to be set when the window is
            // created.
            Owner = System.Windows.Application.Current.MainWindow;
            DataTemplateContainer dataTemplateContainer;

            // Add empty datasorting templateimage for default column
            dataTemplateContainer = new DataTemplateContainer
                                        {
                                            Asc = Resources["DtcHeaderTemplateArrowUp"] as DataTemplate,
                                            Dsc = Resources["DtcHeaderTemplateArrowDown"] as DataTemplate,
                                            Org = Resources["DtcHeaderTemplate"] as DataTemplate
                                        };
            // Each Resources lookup uses "as", so a missing or non-template resource leaves that
            // entry null instead of throwing.
            headerDict.Add("ServerName", dataTemplateContainer);
            // Add empty datasorting templateimage for Active column
            dataTemplateContainer = new DataTemplateContainer
            {
                Asc = Resources["DtcActiveHeaderTemplateArrowUp"] as DataTemplate,
                Dsc = Resources["DtcActiveHeaderTemplateArrowDown"] as DataTemplate,
                Org = Resources["DtcActiveHeaderTemplate"] as DataTemplate
            };
            headerDict.Add("IsActive", dataTemplateContainer);
            // Add empty datasorting templateimage for Prio column
            dataTemplateContainer = new DataTemplateContainer
            {
                Asc = Resources["DtcPrioHeaderTemplateArrowUp"] as DataTemplate,
                Dsc = Resources["DtcPrioHeaderTemplateArrowDown"] as DataTemplate,
                Org = Resources["DtcPrioHeaderTemplate"] as DataTemplate
            };
            headerDict.Add("IsPrimary", dataTemplateContainer);
            // Add empty datasorting templateimage for Time column
            dataTemplateContainer = new DataTemplateContainer
            {
                Asc = Resources["DtcTimeHeaderTemplateArrowUp"] as DataTemplate,
                Dsc = Resources["DtcTimeHeaderTemplateArrowDown"] as DataTemplate,
                Org = Resources["DtcTimeHeaderTemplate"] as DataTemplate
            };
            headerDict.Add("LocalTimestamp", dataTemplateContainer);
            // Add empty datasorting templateimage for Count column
            dataTemplateContainer = new DataTemplateContainer
            {
                Asc = Resources["DtcSumHeaderTemplateArrowUp"] as DataTemplate,
                Dsc = Resources["DtcSumHeaderTemplateArrowDown"] as DataTemplate,
                Org = Resources["DtcSumHeaderTemplate"] as DataTemplate
            };
            headerDict.Add("OccurCount", dataTemplateContainer);
            // Add empty datasorting templateimage for Heading column
            dataTemplateContainer = new DataTemplateContainer
            {
                Asc = Resources["HeaderTemplateArrowUp"] as DataTemplate,
                Dsc = Resources["HeaderTemplateArrowDown"] as DataTemplate,
                Org = null
            };
            // The Heading entry has no unsorted template, so its Org entry is null.
            headerDict.Add("Heading", dataTemplateContainer);

            // Default sorting
            var sortDescriptions = new SortDescriptionCollection();
            // Time
            sortDescriptions.Add(new SortDescription("LocalTimestamp", ListSortDirection.Descending));
            // Server name - Secondary sort
            sortDescriptions.Add(new SortDescription("ServerName", ListSortDirection.Ascending));
            // ID - Tertiary sort
            sortDescriptions.Add(new SortDescription("ID", ListSortDirection.Ascending));

            // Runs after ItemsSource is assigned, because it sorts that bound collection.
            GridViewSorting.Instance.Sort(sortDescriptions, _listView.ItemsSource);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing is never blocked here; the override only puts the main window's cursor back
            // to Arrow.
            e.Cancel = false;
            System.Windows.Application.Current.MainWindow.Cursor = Cursors.Arrow;
        }

        private void OnListViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var dtc = _listView.SelectedItem as IDTC;
            // A null selection or a non-IDTC item clears the browser with an empty string.
            if(_listView.SelectedItem is IDTC)
            {
                _webBrowser.TryParseHTML(CreateHtmlContent(dtc), false);
            }
            else
            {
                _webBrowser.TryParseHTML("", false);
            }
        }

        /// <summary>
        /// Each section is a resource heading in an h1 followed by the value in a p. Heading, fault
        /// description, cause and measures are always written, even when empty. A missing heading
        /// resource comes back null, and string.Format renders a null argument as empty text.
        /// </summary>
        private string CreateHtmlContent(IDTC p)
        {
            var sb = new System.Text.StringBuilder();

                var header = Resources["HeadingText"] as string;
                var fault_description = Resources["FaultDescriptionHeaderText"] as string;
                var cause = Resources["CauseHeaderText"] as string;
                var notes = Resources["NotesHeaderText"] as string;
                var measures = Resources["MeasuresHeaderText"] as string;

                sb.Append(string.Format("<h1>{0}</h1><p>{1}</p>", header, p.Heading));
                sb.Append(string.Format("<h1>{0}</h1><p>{1}</p>", fault_description, p.FaultDescription));
                sb.Append(string.Format("<h1>{0}</h1><p>{1}</p>", cause, p.Cause));

                // Notes is the only optional section; for example, null or "" notes skip straight
                // from cause to measures.
                if (!String.IsNullOrEmpty(p.Notes))
                    sb.Append(string.Format("<h1>{0}</h1><p>{1}</p>", notes, p.Notes));

                sb.Append(string.Format("<h1>{0}</h1><p>{1}</p>", measures, p.Measures));
            return sb.ToString();
        }
    }
}
