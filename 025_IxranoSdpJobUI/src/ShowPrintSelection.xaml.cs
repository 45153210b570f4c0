/*
 * Shows a dialog with one ticked check box for each view whose header is not empty. On OK, the
 * list the caller passed in is rewritten in place, so afterwards it holds only the ticked views.
 * The caller reads the result from that same list object. The Loaded handler ends the dialog with
 * a true result whenever no check box was created.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.EventBroker.CommonEventArgs;
using Ixrano.Sdp.Job.User;

namespace Ixrano.Sdp.Job.UI
{
    /// <summary>
    /// Interaction logic for ShowPrintSelection.xaml
    /// </summary>
    public partial class ShowPrintSelection : Window, IView
    {
        private JobModelWrapper _wrapper;

        public List<ViewSelectionData> ViewList;

        public ShowPrintSelection(List<ViewSelectionData> viewList, JobModelWrapper wrapper)
        {
            InitializeComponent();

            Owner = System.Windows.Application.Current.MainWindow;
            _wrapper = wrapper;

            ViewList = viewList;

            if (ViewList.Count != 0)
            {
                foreach (ViewSelectionData item in ViewList)
                {
                    if (item.Header.Length > 0)
                    {
                        CheckBox newCheckBox = new CheckBox();
                        newCheckBox.Margin = new Thickness(5);
                        newCheckBox.Content = item.Header;
                        // The Tag carries the view id so OK can rebuild each ViewSelectionData
                        // from the box. Views with an empty header get no box, so OK drops them
                        // from the list.
                        newCheckBox.Tag = item.ViewId;
                        newCheckBox.IsChecked = true;

                        selectionsLayout.Children.Add(newCheckBox);
                    }
                }
            }
            else
            {
                Layout4.Visibility = Visibility.Visible;
                OKButton.Visibility = Visibility.Hidden;
            }
        }

        #region IView Members

        public void Initialize(IModelWrapper wrapper) { }

        public void ModelLoaded() { }

        public void ViewClosing() { }

        #endregion

        private void ShowPrintSelection_Loaded(object sender, RoutedEventArgs e)
        {
            // No box exists when the list was empty or every header was empty, so the dialog ends
            // with a true result before the user can choose.
            if (selectionsLayout.Children.Count == 0)
            {
                DialogResult = true;
                Close();
            }
        }

        private void OKButtonToTopDialog(object sender, RoutedEventArgs e)
        {
            // Clearing first leaves the caller's list holding only ticked views, each rebuilt from
            // the box's Content (header) and Tag (view id).
            ViewList.Clear();
            foreach (UIElement element in selectionsLayout.Children)
            {
                CheckBox box = element as CheckBox;

                if (box.IsChecked == true)
                {
                    ViewList.Add(new ViewSelectionData(box.Content.ToString(), box.Tag.ToString()));
                }
            }

            DialogResult = true;
        }

        internal List<GenericPair<string, string>> GetSelection()
        {
            return null;
        }
    }
}
