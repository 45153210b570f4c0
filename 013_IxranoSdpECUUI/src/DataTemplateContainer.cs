using System.Windows;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// The three header templates of one sortable list column: unsorted, ascending, descending.
    /// </summary>
    internal class DataTemplateContainer
    {
        public DataTemplate Org { get; set; }

        public DataTemplate Asc { get; set; }

        public DataTemplate Dsc { get; set; }
    }
}
