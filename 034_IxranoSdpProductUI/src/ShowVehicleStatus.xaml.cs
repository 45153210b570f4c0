using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;

namespace Ixrano.Sdp.Product.UI
{
    public partial class ShowVehicleStatus : UserControl, IView
    {
        ///<summary>
        /// This property holds the wrapper for ShowVehicleStatus 
        ///</summary>
        public static readonly DependencyProperty WrapperProperty = DependencyProperty.Register("Wrapper", typeof(VehicleStatusModelWrapper), typeof(ShowVehicleStatus), new UIPropertyMetadata(null));
        ///<summary>
        /// Returns the wrapper for ShowVehicleStatus.
        ///</summary>
        public VehicleStatusModelWrapper Wrapper
        {
            // Defaults to null until Initialize sets it.
            get { return (VehicleStatusModelWrapper)GetValue(WrapperProperty); }
            set { SetValue(WrapperProperty, value); }
        }

        ///<summary>
        /// Instantiates the ShowVehicleStatus.
        ///</summary>
        public ShowVehicleStatus()
        {
            InitializeComponent();
        }

        ///<summary>
        /// The view with the wrapper and model of the Product component's vehicle status presenter,
        /// for the main window's workspace "Workspace=VehicleStatus;BC=vehicleStatus".
        ///</summary>
        public static ShowVehicleStatus Show()
        {
            ShowVehicleStatus view = new ShowVehicleStatus();
            Product2.usr.VehicleStatusPresenter presenter = (Product2.usr.VehicleStatusPresenter)Product2.usr.VehicleStatusPresenter.CreateVehicleStatusPresenter("VehicleStatus", "Product", "vehicleStatus");
            IModelWrapper wrapper = presenter.CreateVehicleStatusWrapper();
            presenter.CreateVehicleStatusReceiver(wrapper);
            view.Initialize(wrapper);
            view.ModelLoaded();
            return view;
        }

        #region Implementation of Ixrano.Sdp.UserFramework.IView

        public void Initialize(IModelWrapper wrapper)
        {
            // Becomes null when the wrapper is not a VehicleStatusModelWrapper; as a dependency
            // property, changes can be picked up by WPF bindings.
            Wrapper = wrapper as VehicleStatusModelWrapper;
        }

        public void ModelLoaded()
        {
        }

        public void ViewClosing()
        {
        }
        #endregion
    }
}
