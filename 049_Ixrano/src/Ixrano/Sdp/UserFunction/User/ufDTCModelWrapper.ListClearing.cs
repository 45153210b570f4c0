using System;
using System.Collections.Generic;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.UserFunction.User
{
    public partial class ufDTCModelWrapper : ModelWrapper
    {
        public ufDTCModelWrapper()
        {
            SubscribeForExternalEvents();
        }

        /// <summary>
        /// A product selection leaves no user function selected, so its DTC list is emptied.
        /// </summary>
        public void OnProductSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            EventManager.Invoke("ECU.ShowUfDTCList", this, new GenericEventArgs<List<IntPtr>>(new List<IntPtr>()));
        }

        /// <summary>
        /// A category selection leaves no user function selected, so its DTC list is emptied.
        /// </summary>
        public void OnUserFunctionCategorySelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            EventManager.Invoke("ECU.ShowUfDTCList", this, new GenericEventArgs<List<IntPtr>>(new List<IntPtr>()));
        }
    }
}
