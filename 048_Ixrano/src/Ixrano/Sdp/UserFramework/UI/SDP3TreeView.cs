/*
 * Makes a tree view whose item containers, at every nesting depth, are the nested item class; each
 * item sets its automation id from its data context's text once loaded, and leaves bring-into-view
 * requests unhandled so they keep routing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;

namespace Ixrano.Sdp.UserFramework.UI
{
    public class SDP3TreeView : TreeView
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new SDP3TreeViewItem();
        }

        public class SDP3TreeViewItem : TreeViewItem
        {
            public SDP3TreeViewItem()
            {
                RequestBringIntoView += new RequestBringIntoViewEventHandler(SDP3TreeViewItem_RequestBringIntoView);
                Loaded += (e, args) =>
                {
                    AutomationProperties.SetAutomationId(this, DataContext.ToString());
                };
            }

            private static void SDP3TreeViewItem_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
            {
                e.Handled = false;
            }

            /// <summary>
            /// Without this override, children of an item would get plain containers and no
            /// automation id.
            /// </summary>
            protected override DependencyObject GetContainerForItemOverride()
            {
                return new SDP3TreeViewItem();
            }
        }
    }
}
