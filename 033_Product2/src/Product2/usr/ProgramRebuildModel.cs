/*
 * Backs the program rebuild screen. It marks the wrapper initialized and reports action completion
 * to ServiceController when finishing or cleaning up. It shows message boxes with an arrow cursor
 * and reads the rebuild's message, title and detail texts from productRebuild through Module1.
 */
using System.Windows.Input;
using UserFramework2.PPI;
using UserFramework2.Presenter;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework.UI;

namespace Product2.usr
{
    partial class ProgramRebuildModel : PPIProgramRebuild
    {
        public void InitializeProgramRebuild(string serviceName, string uiName)
        {
             ((ProgramRebuildModelWrapper)modelWrapper).Initialized();
        }

        public void FinishProgramRebuild()
        {
            // Completion is reported before the wrapper shows the start-complete state, while
            // cleanup reports completion without touching the wrapper.
            ServiceController.ActionCompleted(null);
            ((ProgramRebuildModelWrapper)modelWrapper).ShowStartComplete();
        }

        public void CleanupProgramRebuild()
        {
            ServiceController.ActionCompleted(null);
        }

        /// <summary>
        /// Update data to view.
        /// </summary>
        /// <param name="requests">The requests.</param>
        /// <param name="e">The exception.</param>
        public void HandleProgramRebuildError(Diagnostics2.Requests requests, Diagnostics2.IDiagnosticCommandException e)
        {
            //no responsescreen is shown for the rebuild process
        }

        internal void ShowProgramRebuildMessage(string msg, string hdr, ExtendedMessageBoxImage image)
        {
            string heading = hdr;
            // A null or empty header falls back to the wrapper's RebuildProductHdr.
            if (string.IsNullOrEmpty(hdr))
            {
                heading = ((ProgramRebuildModelWrapper)modelWrapper).RebuildProductHdr;
            }
            ExtendedMessageBox messageBox = new ExtendedMessageBox();
            Cursor cursor = messageBox.Cursor;
            // Both the box cursor and the global override cursor are saved so they can be put back
            // after Show returns, restoring whatever override was active before.
            Cursor previousCursor = Mouse.OverrideCursor;
            messageBox.Cursor = Cursors.Arrow;
            Mouse.OverrideCursor = messageBox.Cursor;
            messageBox.Show(msg, heading, ExtendedMessageBoxButton.OK, image);
            messageBox.Cursor = cursor;
            Mouse.OverrideCursor = previousCursor;
        }

        public unsafe string GetRebuildMessageText()
        {
            // Each text getter returns an empty string when productRebuild is null. Otherwise the
            // message, title and detail come from sections two, six and one.
            if (productRebuild == null)
            {
                return "";
            }
            return Module1.ReadWideString(Module1.RebuildSectionTwo(productRebuild));
        }

        public unsafe string GetRebuildTitleText()
        {
            if (productRebuild == null)
            {
                return "";
            }
            return Module1.ReadWideString(Module1.RebuildSectionSix(productRebuild));
        }

        public unsafe string GetRebuildDetailText()
        {
            if (productRebuild == null)
            {
                return "";
            }
            return Module1.ReadWideString(Module1.RebuildSectionOne(productRebuild));
        }
    }
}
