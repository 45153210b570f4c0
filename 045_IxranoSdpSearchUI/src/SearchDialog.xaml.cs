/*
 * Shows a search window that passes combo-box choices to a SearchModelWrapper and displays what it
 * returns. The constructor makes the main window its owner and disables the menu item that opens
 * it, and OnWindowClosed turns that item back on and removes the event subscription. Initialize
 * must supply the wrapper before the window loads, because the load and selection handlers all use
 * it. Choosing a type resets the group, and choosing a group resets the instance. Find results and
 * broker-sent descriptions are rendered as HTML paragraphs.
 */
namespace Ixrano.Sdp.Search.UI
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.SDP3Extensions;
    using System.Windows.Documents;
    using System.Windows.Navigation;
    using System.Text;

    using Ixrano.Sdp.EventBroker;
    using Ixrano.Sdp.LogHandler;
    using Ixrano.Sdp.Search.User;
    using Ixrano.Sdp.UserFramework;

    using EventManager = Ixrano.Sdp.EventBroker.EventManager;

    #endregion

    /// <summary>
    /// Interaction logic for SearchDialog.xaml
    /// </summary>
    public partial class SearchDialog : Window, IView
    {
        #region Fields
        /// <summary>
        /// Stays null until Initialize receives a SearchModelWrapper.
        /// </summary>
        private SearchModelWrapper _wrapper;
        #endregion

        #region Constructors and Destructors
        public SearchDialog()
        {
            this.InitializeComponent();
            this.Owner = Application.Current.MainWindow;

            // Stays disabled until OnWindowClosed enables it again.
            MenuEvents.MenuItems["MainMenuViewSearchDialog"].IsEnabled = false;
        }
        #endregion

        #region Implemented Interfaces

        #region IView
        public void Initialize(IModelWrapper wrapper)
        {
            if (wrapper != null)
            {
                this._wrapper = wrapper as SearchModelWrapper;
            }
            // A null wrapper, or one that is not a SearchModelWrapper, leaves the field unchanged,
            // so a first call with either one throws here.
            if (this._wrapper == null)
            {
                throw new NullReferenceException();
            }
            // Paired with UnsubscribeForExternalEvents in OnWindowClosed.
            this.SubscribeForExternalEvents();
        }

        public void ModelLoaded()
        {
            // NOT IN USE
        }

        public void ViewClosing()
        {
            this.Close();
        }
        #endregion
        #endregion

        #region Methods
        private void ShowResult(List<string> list)
        {
            if (list != null)
            {
                StringBuilder builder = new StringBuilder();

                foreach (string txt in list)
                {
                    // Each string becomes a paragraph followed by an empty div, so ["a","b"] gives
                    // "<p>a</p><div/><p>b</p><div/>".
                    builder.Append(string.Format("<p>{0}</p><div/>", txt));
                }
                
                // Extension method from Presentation framework assembly allows for "space presevation" string format received by exception
                bool parsed = this.SearchResult.TryParseHTML(builder.ToString(), isCompleteDocument: false);
                // On failure the markup is logged and the document cleared, so older results are
                // not left on screen. A null list leaves the previous result unchanged.
                if (!parsed)
                {
                    Log.WriteErrorLogEvent("HTML -> FlowDocument conversion failed: " + builder.ToString());
                    this.SearchResult.Document = null;
                }
            }
        }

        private void SearchDialog_AddDescription(object sender, GenericEventArgs<string> e)
        {
            // Null event data leaves the current description in place.
            if (e != null)
            {
                StringBuilder builder = new StringBuilder();
                    
                builder.Append(string.Format("<p>{0}</p><div/>", e.Value));

                // Extension method from Presentation framework assembly allows for "space presevation" string format received by exception
                bool parsed = this.description.TryParseHTML(builder.ToString(), isCompleteDocument: false);
                if (!parsed)
                {
                    Log.WriteErrorLogEvent("HTML -> FlowDocument conversion failed: " + builder.ToString());
                    this.description.Document = null;
                }
            }
        }        

        private void FindButtonToModel(object sender, RoutedEventArgs e)
        {
            // Only the type and instance texts go to the model, and the group choice is not
            // passed.
            List<string> list = this._wrapper.FindButtonClicked(this.CbType.SelectedItem.ToString(), this.CbInstance.SelectedItem.ToString());
            this.ShowResult(list);
        }

        private void TheSearchDialog_Load(object sender, RoutedEventArgs e)
        {
            // Items are set before any selection, so the index changes below select real entries.
            this.CbType.ItemsSource = this._wrapper.GetComboBoxTypeItemStrings();
            this.CbGroup.ItemsSource = this._wrapper.GetComboBoxGroupItemStrings();
            this.CbInstance.ItemsSource = this._wrapper.GetComboBoxInstanceItemStrings();
            // This raises CbType_SelectionChanged, which activates the type and resets the group
            // to its first entry, and that in turn resets the instance.
            this.CbType.SelectedIndex = 0;
            // The group is already at index 0 after the cascade above, so this line only matters
            // if that handler did not run.
            this.CbGroup.SelectedIndex = 0;
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            this.UnsubscribeForExternalEvents();

            MenuEvents.MenuItems["MainMenuViewSearchDialog"].IsEnabled = true;
        }

        private void SubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<string>>("SearchDialog.AddDescription").Activated += new EventHandler<GenericEventArgs<string>>(this.SearchDialog_AddDescription);
        }

        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<string>>("SearchDialog.AddDescription").Activated -= new EventHandler<GenericEventArgs<string>>(this.SearchDialog_AddDescription);
        }

        private void CbType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.CbType.SelectedItem != null)
            {
                // The model is told about the type before the group reset, so the group change
                // that follows happens after the type is activated.
                this._wrapper.TypeActivated(this.CbType.SelectedItem.ToString());
            }
            this.CbGroup.SelectedIndex = 0;
        }

        private void CbGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.CbGroup.SelectedItem != null)
            {
                this._wrapper.GroupActivated(this.CbGroup.SelectedItem.ToString());
            }
            // The first instance is selected again after each group change.
            this.CbInstance.SelectedIndex = 0;
        } 

        private void SearchResult_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // A link without a URI is ignored.
                if (e.Uri == null)
                {
                    return;
                }
                // The link target is passed exactly as written in the markup.
                this._wrapper.LinkClicked(e.Uri.OriginalString);
            }
            catch (Exception ex)
            {
                // Exceptions from the model are logged and not rethrown, so a failed link does not
                // end the dialog.
                Log.WriteErrorLogEvent("SearchResult_Navigating:" + ex.Message);
                Log.WriteErrorLogEvent("e.Uri" + e.Uri.OriginalString);
            }
        }        

        private void CancelButtonToModel(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
