using System;
using System.Windows;
using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Creates the ECU component's screens with their model wrappers: the views a job screen
    /// shows, by the view names the job screens list (JobType), and the fault code search windows
    /// of the View menu.
    /// </summary>
    public static class EcuPresenter
    {
        public static FrameworkElement ShowView(string viewId)
        {
            IView view;
            IModelWrapper wrapper;
            switch (viewId)
            {
                case "_ElViewDTC": view = new ElViewDTC(); wrapper = new ElDTCModelWrapper(); break;
                case "_showDTCs": view = new showDTCs(); wrapper = new FaultCodeModelWrapper(true); break;
                case "_ECUDescription": view = new ECUDescription(); wrapper = new ECUDescModelWrapper(); break;
                case "_ECUFamilyDescription": view = new ECUFamilyDescription(); wrapper = new ECUFamilyDescModelWrapper(); break;
                case "_ECUSpecificationDescription": view = new ECUSpecificationDescription(); wrapper = new ECUSpecDescModelWrapper(); break;
                case "_ServerDescription": view = new ServerDescription(); wrapper = new ServerDescModelWrapper(); break;
                case "_ServerTest": view = new ServerTest(); wrapper = new ServerTestModelWrapper(); break;
                case "_AdjustECU": view = new AdjustECU(); wrapper = new AdjustECUModelWrapper(); break;
                case "_fingerPrint": view = new FingerPrint(); wrapper = new FingerPrintModelWrapper(); break;
                case "_showReadActivate": view = new showReadIO(); wrapper = new ReadIOModelWrapper(); break;
                default: throw new ArgumentException("No ECU view " + viewId);
            }
            view.Initialize(wrapper);
            view.ModelLoaded();
            return (FrameworkElement)view;
        }

        /// <summary>
        /// Opens the fault code search windows from their View menu items.
        /// </summary>
        public static void SubscribeForMenuEvents()
        {
            MenuEvents.MenuItems["MainMenuViewSearchDTC"].Clicked += (s, e) => ShowWindow(new ECUSearchDTC(), new ECUSearchDTCModelWrapper());
            MenuEvents.MenuItems["MainMenuViewSearchDTCVehicle"].Clicked += (s, e) => ShowWindow(new ECUSearchDTCVehicle(), new ECUSearchDTCVehicleModelWrapper());
        }

        private static void ShowWindow(Window window, IModelWrapper wrapper)
        {
            ((IView)window).Initialize(wrapper);
            ((IView)window).ModelLoaded();
            window.Show();
        }
    }
}
