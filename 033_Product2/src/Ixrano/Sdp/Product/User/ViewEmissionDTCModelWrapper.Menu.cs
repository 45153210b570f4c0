using System;
using System.Collections.ObjectModel;

namespace Ixrano.Sdp.Product.User
{
    public partial class ViewEmissionDTCModelWrapper
    {
        public ViewEmissionDTCModelWrapper()
        {
            _errorCodeCollection = new ObservableCollection<string>();
            SubscribeForExternalEvents();
        }

        /// <summary>Menu "View emission DTCs": the list is read again from the product.</summary>
        private unsafe void MenuViewEmissionDTCClicked(object sender, EventArgs e)
        {
            ClearEmissionDTCCollection();
            Module1.ReadConfirmedEmissionDtcs(_product);
        }
    }
}
