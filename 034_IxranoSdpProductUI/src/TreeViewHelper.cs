/*
 * Selects a data item in a WPF tree through a depth-first search over item containers that already
 * exist.
 */
using System.Windows.Controls;

namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// Selects a data item in a tree view whose containers are already generated.
    /// </summary>
    static class TreeViewHelper
    {
        public static bool SelectItem(ItemsControl parent, object item)
        {
            TreeViewItem container = parent.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
            if (container != null)
            {
                container.IsSelected = true;
                return true;
            }
            // The item was not a direct child here, so each child whose container exists is
            // searched in turn. Children without a generated container are skipped, and items
            // below them cannot be found.
            foreach (object child in parent.Items)
            {
                TreeViewItem childContainer = parent.ItemContainerGenerator.ContainerFromItem(child) as TreeViewItem;
                if (childContainer != null && SelectItem(childContainer, item))
                {
                    return true;
                }
            }
            // Neither this level nor any searched subtree held the item.
            return false;
        }
    }
}
