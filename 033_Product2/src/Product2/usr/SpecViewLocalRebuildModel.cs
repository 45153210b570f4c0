using UserFramework2;
using UserFramework2.Presenter;

namespace Product2.usr
{
    /// <summary>
    /// The local specification rebuild model.
    /// </summary>
    partial class SpecViewLocalRebuildModel : PpiModelForActivation
    {
        /// <summary>
        /// The requests are not used here; only the rebuild text is refreshed.
        /// </summary>
        public void RefreshSpecViewLocalRebuild(Diagnostics2.Requests requests)
        {
            UpdateRebuildText();
        }
    }
}
