/*
 * Sorts WPF lists through the default collection view of a given collection, behind one instance
 * created on first read of Instance. Each overload clears the view's current sort descriptions,
 * adds the requested ones and refreshes, so earlier sorts never remain. Because the default view
 * is shared by all bindings to the same collection, sorting here reorders every control bound to
 * it without changing the collection itself.
 */
namespace Ixrano.Sdp.ECU.UI
{
    #region using...

    using System.ComponentModel;
    using System.Windows.Data;

    #endregion

    public class GridViewSorting
    {
        #region [Fields]

        private static GridViewSorting _instance;

        #endregion

        #region [Constructor]

        private GridViewSorting()
        {
        }

        #endregion

        #region [Properties]

        public static GridViewSorting Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GridViewSorting();
                }

                return _instance;
            }
        }

        #endregion

        #region [Methods]
        public void Sort(string[] sortBy, System.ComponentModel.ListSortDirection direction, System.Collections.IEnumerable items)
        {
            ICollectionView dataView = CollectionViewSource.GetDefaultView(items);
            // Clearing first stops an earlier column from staying as the primary sort key.
            dataView.SortDescriptions.Clear();

            // Array order sets priority, all in one direction: {"Name", "Date"} sorts by Name,
            // then by Date among equal names. An empty array leaves the view unsorted.
            foreach (string i in sortBy)
            {
                dataView.SortDescriptions.Add(new System.ComponentModel.SortDescription(i, direction));
            }

            // Refresh regenerates the view so the new order shows at once.
            dataView.Refresh();
        }

        public void Sort(string sortBy, System.ComponentModel.ListSortDirection direction, System.Collections.IEnumerable items)
        {
            ICollectionView dataView = CollectionViewSource.GetDefaultView(items);
            dataView.SortDescriptions.Clear();
            dataView.SortDescriptions.Add(new System.ComponentModel.SortDescription(sortBy, direction));

            dataView.Refresh();
        }

        public void Sort(System.ComponentModel.SortDescriptionCollection sortDescriptions, System.Collections.IEnumerable items)
        {
            ICollectionView defaultView = System.Windows.Data.CollectionViewSource.GetDefaultView(items);
            defaultView.SortDescriptions.Clear();
            // Copied one by one, so the view keeps its own list, not the caller's collection.
            foreach (System.ComponentModel.SortDescription sd in sortDescriptions)
            {
                defaultView.SortDescriptions.Add(sd);
            }

            defaultView.Refresh();
        }
        #endregion
    }
}
