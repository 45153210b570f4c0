/*
 * A WPF user control lists function tests from a model wrapper and shows the selected test as HTML
 * in an embedded browser. Initialize must run first: it binds the list to the wrapper's collection
 * and handles changes to that collection. On each change it selects the first entry, refreshes the
 * HTML and enables the activation button only when entries exist. ModelLoaded and ViewClosing add
 * and remove a handler for an external selection-changed event, which re-renders the current
 * selection. A click on the activation button or a double click on the list starts the selected
 * test through the wrapper.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Controls.SDP3Extensions;
using System.Windows.Threading;

using System.Text;

using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFunction.User;

using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.UserFunction.UI
{
    /// <summary>
    /// Interaction logic for FunctionTest.xaml
    /// </summary>
    public partial class FunctionTest : UserControl, IView
	{
		public FunctionTest()
		{
			this.InitializeComponent();
		}

        private void SubscribeForExternalEvents()
        {
            // The event's IntPtr payload is not used by the handler; it only triggers a re-render
            // of the list's own selection.
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.UserFunction.UserFunctionSelectionChanged").Activated += new EventHandler<GenericEventArgs<IntPtr>>(FunctionSelectionChanged);
        }

        private void UnsubscribeForExternalEvents()
        {
            // A new delegate instance still removes the earlier subscription, because delegate
            // removal matches on target and method.
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.UserFunction.UserFunctionSelectionChanged").Activated -= new EventHandler<GenericEventArgs<IntPtr>>(FunctionSelectionChanged);
        }

		#region IView Members

		public void Initialize(UserFramework.IModelWrapper wrapper)
		{
			// If the wrapper is of another type, the cast yields null and the following line
			// throws.
			Wrapper = wrapper as FunctionTestModelWrapper;

            _FunctionTestList.ItemsSource = Wrapper.CurrentFunctionTests;
            
            Wrapper.CurrentFunctionTests.CollectionChanged += CurrentFunctionTests_CollectionChanged;
		}

        void CurrentFunctionTests_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Every add, remove or reset moves the selection back to the first entry, so any
            // earlier user selection is lost.
            _FunctionTestList.SelectedIndex = 0;
            
            FunctionItem item = _FunctionTestList.SelectedItem as FunctionItem;
    
            if (item != null)
            {
                _webBrowser.TryParseHTML(CreateHtmlContent(item),false);
            }
            else
            {
                // An empty list leaves no selected item, so the browser is cleared instead of
                // showing stale content.
                _webBrowser.TryParseHTML("", false);
                
            }

            if (Wrapper.CurrentFunctionTests.Count == 0)
            {
                ActivationButton.IsEnabled = false;
            }
            else
            {
                ActivationButton.IsEnabled = true;
            }
        }

		public void ModelLoaded()
		{
			SubscribeForExternalEvents();
		}

		public void ViewClosing()
		{
			UnsubscribeForExternalEvents();
		}

		public FunctionTestModelWrapper Wrapper { get; set; }

		#endregion

  
		#region Private methods


        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView listView = sender as ListView;
            // When the list is cleared or deselected, SelectedItem is null and the browser is
            // blanked.
            if (listView != null && listView.SelectedItem != null)
            {
                _webBrowser.TryParseHTML(this.CreateHtmlContent(listView.SelectedItem as FunctionItem), false);          
            }
            else
            {
                _webBrowser.TryParseHTML("", false);
            }
        }

        private string CreateHtmlContent(FunctionItem item)
        {
            StringBuilder htmlContent = new StringBuilder();

            // For a test named "Brake" with purpose "Check", the markup starts
            // "<h1>Brake</h1><p>Check</p>", followed by explanation and procedure paragraphs in
            // that order.
            htmlContent.Append(String.Format("<h1>{0}</h1>",item.Name));
            htmlContent.Append(String.Format("<p>{0}</p>", Wrapper.GetPurposeFor(item)));
            htmlContent.Append(String.Format("<p>{0}</p>", Wrapper.GetExplanationFor(item)));
            htmlContent.Append(String.Format("<p>{0}</p>", Wrapper.GetProcedureFor(item)));
            
            return htmlContent.ToString();
        }

        private void ActivationButton_Click(object sender, RoutedEventArgs e)
        {
            // The type check means a test starts only when the selection really is a FunctionItem.
            if (_FunctionTestList.SelectedItem != null && _FunctionTestList.SelectedItem is FunctionItem)
            {
                Wrapper.StartFunctionTest(_FunctionTestList.SelectedItem as FunctionItem);
            }
        }

        private void OnDoubleClicked(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ListView listView = sender as ListView;
            if (listView != null && listView.SelectedItem != null && listView.SelectedItem is FunctionItem)
            {
                Wrapper.StartFunctionTest(listView.SelectedItem as FunctionItem);
            }
        }

        private void FunctionSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            // The current list selection is read rather than anything in the event arguments.
            FunctionItem item = _FunctionTestList.SelectedItem as FunctionItem;

            if (item != null)
            {
                _webBrowser.TryParseHTML(CreateHtmlContent(item), false);
            }
            else
            {
                _webBrowser.TryParseHTML("", false);
            }  
        }

		#endregion
    }
}
