/*
 * Lists the server tests of a ServerTestModelWrapper and shows an HTML description of the selected
 * test in an embedded browser. Initialize binds the list to the wrapper's CurrentServerTests.
 * Selection changes, collection changes, visibility changes and the external
 * Product.ServerSelectionChanged event all rebuild the description from the current selection, or
 * clear it when nothing is selected. ModelLoaded subscribes to the external event and ViewClosing
 * unsubscribes, so both calls belong together. The activation button and a double-click both ask
 * the wrapper to start the selected test.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;
using System.Windows.Input;
using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Interaction logic for ServerTest.xaml
    /// </summary>
    public partial class ServerTest : UserControl, IView
    {
        public ServerTest()
        {
            InitializeComponent();

            _ServerTestList.IsVisibleChanged += _ServerTestList_IsVisibleChanged;
        }

        void _ServerTestList_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The description is rebuilt whenever the list becomes visible, so it matches the
            // selection at that moment.
            if (_ServerTestList.IsVisible)
            {
                ServerItem item = _ServerTestList.SelectedItem as ServerItem;
                if (item != null)
                {
                    _webBrowser.TryParseHTML(this.CreateHtmlContent(item), false);
                }
                else
                {
                    _webBrowser.TryParseHTML("", false);
                }
            }
        }

        private void SubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged").Activated += ServerSelectionChanged;
        }

        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged").Activated -= ServerSelectionChanged;
        }

        #region IView Members

        public void Initialize(IModelWrapper wrapper)
        {
            this.Wrapper = wrapper as ServerTestModelWrapper;

            // The list shows the wrapper's collection directly and is kept in step through the
            // CollectionChanged handler subscribed next.
            _ServerTestList.ItemsSource = this.Wrapper.CurrentServerTests;
            this.Wrapper.CurrentServerTests.CollectionChanged += CurrentServerTests_CollectionChanged;
            
        }

        void CurrentServerTests_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ServerItem item = _ServerTestList.SelectedItem as ServerItem;
            if (item != null)
            {
                _webBrowser.TryParseHTML(this.CreateHtmlContent(item), false);
            }
            else
            {
                _webBrowser.TryParseHTML("", false);
            }

            // The activation button is enabled only while at least one test is listed.
            ActivationButton.IsEnabled = this.Wrapper.CurrentServerTests.Count != 0;

            // A SortOrder ascending sort description is added each time the collection changes,
            // keeping the list ordered by that property.
            _ServerTestList.Items.SortDescriptions.Add(new SortDescription("SortOrder", ListSortDirection.Ascending) );
        }


        public void ModelLoaded()
        {
            SubscribeForExternalEvents();
        }

        public void ViewClosing()
        {
            UnsubscribeForExternalEvents();
        }
        #endregion

        #region Properties
        public ServerTestModelWrapper Wrapper { get; set; }
        #endregion

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView listView = sender as ListView;
            if (listView != null && listView.SelectedItem != null)
            {
                _webBrowser.TryParseHTML(this.CreateHtmlContent(listView.SelectedItem as ServerItem), false);
            }
            else
            {
                _webBrowser.TryParseHTML("", false);
            }
        }

        /// <summary>
        /// Builds a heading with the test name, followed by paragraphs for the purpose, explanation
        /// and procedure taken from the wrapper. The texts are inserted as they are with
        /// string.Format, and item must not be null because item.Name is read.
        /// </summary>
        private string CreateHtmlContent(ServerItem item)
        {
            StringBuilder htmlContent = new StringBuilder();

            htmlContent.Append(string.Format("<h1>{0}</h1>", item.Name));
            htmlContent.Append(string.Format("<p>{0}</p>", Wrapper.GetPurposeFor(item)));
            htmlContent.Append(string.Format("<p>{0}</p>", Wrapper.GetExplanationFor(item)));
            htmlContent.Append(string.Format("<p>{0}</p>", Wrapper.GetProcedureFor(item)));

            return htmlContent.ToString();
        }

        private void ActivationButton_Click(object sender, RoutedEventArgs e)
        {
            // The type check makes sure the wrapper only ever receives ServerItem instances.
            if (_ServerTestList.SelectedItem != null && _ServerTestList.SelectedItem is ServerItem)
            {
                Wrapper.StartServerTest(_ServerTestList.SelectedItem as ServerItem);
            }
        }

        private void ServerTestList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_ServerTestList.SelectedItem != null && _ServerTestList.SelectedItem is ServerItem)
            {
                Wrapper.StartServerTest(_ServerTestList.SelectedItem as ServerItem);
            }
        }

        private void ServerSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            //Check for SelectedItem in server test
            ServerItem item = _ServerTestList.SelectedItem as ServerItem;
            if (item != null)
            {
                _webBrowser.TryParseHTML(this.CreateHtmlContent(item), false);
            }
            else
            {
                _webBrowser.TryParseHTML("", false);
            }

            // Width NaN makes the column auto-size. Assigning 0 first turns the NaN assignment
            // into a real change, so WPF measures the column again for the refreshed content.
            gridView.Columns[0].Width = 0;
            gridView.Columns[0].Width = Double.NaN;
        }
    }

}
