using System;

namespace Ixrano.Sdp.UserFramework
{
    /// <summary>
    /// The view side of a user framework service.
    /// </summary>
    public interface IView
    {
        /// <summary>Hands the view its model wrapper.</summary>
        void Initialize(IModelWrapper wrapper);

        /// <summary>Called once the model is loaded and the view may use it.</summary>
        void ModelLoaded();

        /// <summary>Called when the view closes.</summary>
        void ViewClosing();
    }
}
