/*
 * Alternates row styles by each item's index in its owning ItemsControl, looking the style up by
 * key from that control's resources.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public class ListViewItemStyleSelector : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            ItemsControl ic = ItemsControl.ItemsControlFromItemContainer(container);
            int index = ic.ItemContainerGenerator.IndexFromContainer(container);

            string stylekey;
            // Even indexes, starting at 0, get white; an index of -1 for a container that is not
            // found gives remainder -1 and gets blue.
            if (index % 2 == 0)
            {
                stylekey = "ListViewItemStyleWhite";
            }
            else
            {
                stylekey = "ListViewItemStyleBlue";
            }

            return ic.FindResource(stylekey) as Style;
        }
    }
}
