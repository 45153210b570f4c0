/*
 * Holds one found view's name and the header of the tab item it was under.
 */
namespace Ixrano.Sdp.Job.UI
{
    public class ViewSelectionData
    {
        public ViewSelectionData(string header, string viewid)
        {
            Header = header;
            ViewId = viewid;
        }

        public string Header;
        public string ViewId;
    }
}
