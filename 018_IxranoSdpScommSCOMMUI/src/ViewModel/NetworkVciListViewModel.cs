/*
 * Holds the wizard's list of network VCI view models and the selected entry, and passes refresh
 * state, connecting state, enabled state and list filtering through to the parent wizard view
 * model. It is built either from hardware INetworkVci objects, each wrapped in a new item view
 * model that gets this list as its parent, or from a collection the wizard has already built and
 * sorted. Item view models reach the wizard by calling into this class.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ixrano.Sdp.MVVMFramework.ViewModel;

namespace Ixrano.Sdp.Scomm.SCOMMUI.ViewModel
{
    public class NetworkVciListViewModel : ViewModelBase, INotifyPropertyChanged
    {
        private ObservableCollection<NetworkVciViewModel> _vciList;

        private readonly VciConnectionWizardViewModel _parentModel;
        private NetworkVciViewModel _selectedVci;

        /// <summary>
        /// A null vciList gives an empty list instead of an exception. Each item stores this
        /// instance as its parent, so its connect and favorite actions reach the wizard.
        /// </summary>
        public NetworkVciListViewModel(IEnumerable<Hardware.Facade.INetworkVci> vciList, VciConnectionWizardViewModel parentModel)
        {
            VciList = new ObservableCollection<NetworkVciViewModel>();

            if (vciList != null)
            {
                foreach (Hardware.Facade.INetworkVci v in vciList)
                {
                    NetworkVciViewModel newV = new NetworkVciViewModel(v, this);

                    VciList.Add(newV);
                }
            }

            _parentModel = parentModel;
        }

        /// <summary>
        /// The given collection is used as is and not copied; the wizard passes its freshly sorted
        /// collection here.
        /// </summary>
        public NetworkVciListViewModel(ObservableCollection<NetworkVciViewModel> vciList, VciConnectionWizardViewModel parentModel)
        {
            VciList = vciList;

            _parentModel = parentModel;
        }

        /// <summary>
        /// Read-only views of the wizard's state, so bindings on the list can show search progress.
        /// </summary>
        public bool IsRefreshing
        {
            get
            {
                return _parentModel.IsRefreshing;
            }
        }

        public bool StillRefreshing
        {
            get { return _parentModel.StillRefreshing; }
        }

        public ObservableCollection<NetworkVciViewModel> VciList
        {
            get { return _vciList; }

            set
            {
                _vciList = value;
                OnPropertyChanged();
            }
        }

        public NetworkVciViewModel SelectedVci
        {
            get { return _selectedVci; }

            set
            {
                _selectedVci = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Write-only pass-throughs used by an item during a connection attempt. Setting IsEnabled
        /// to true on the wizard also starts a new search.
        /// </summary>
        public bool IsConnecting
        {
            set { _parentModel.IsConnecting = value; }
        }

        public bool IsEnabled
        {
            set { _parentModel.IsEnabled = value; }
        }

        public void ShowLogic(bool sortList)
        {
            _parentModel.ShowLogic(sortList);
        }
    }
}
