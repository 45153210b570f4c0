using System;

namespace Ixrano.Sdp.UserFramework
{
    /// <summary>
    /// The model side of a user framework service, handed to its view by IView.Initialize.
    /// </summary>
    public interface IModelWrapper
    {
        /// <summary>Called when the view of the model closes.</summary>
        void ViewClosing();
    }
}
