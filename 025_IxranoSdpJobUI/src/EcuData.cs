/*
 * Holds ECU update entries for display, where each EcuUpdateData groups its dependent update items
 * and keeps one of them as the item a user can choose.
 */
using System.Collections.Generic;

namespace Ixrano.Sdp.Job.UI
{
    public class EcuUpdateItem
    {
        public string Type { get; internal set; }
        public int Index { get; internal set; }
        public string EcuUpdateId { get; internal set; }
        public string EcuFamily { get; internal set; }
        public string Priority { get; internal set; }
        public string CampaignNo { get; internal set; }
        public string Header { get; internal set; }
        public string Description { get; internal set; }
    }

    public class EcuUpdateData
    {
        /// <summary>
        /// Count is read live from the dependent list, so it follows items added through
        /// DependantUpdates.
        /// </summary>
        public int Count
        {
            get { return DependantUpdates.Count; }
        }


        public EcuUpdateItem SelectableUpdate { get; internal set; }

        public List<EcuUpdateItem> DependantUpdates
        {
            get { return _dependantUpdate; }
        }

        private readonly List<EcuUpdateItem> _dependantUpdate = new List<EcuUpdateItem>();
    }
}
