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
        /// <summary>
        /// The view of a view id, created with the model wrapper CreateWrapper gives it; the
        /// properties and operational data views take no wrapper.
        /// </summary>
        public static FrameworkElement ShowView(string viewId, out IModelWrapper wrapper)
        {
            IView view;
            wrapper = CreateWrapper(viewId);
            switch (viewId)
            {
                case "_ElViewDTC": view = new ElViewDTC(); break;
                case "_showDTCs": view = new showDTCs(); break;
                case "_ECUDescription": view = new ECUDescription(); break;
                case "_ECUFamilyDescription": view = new ECUFamilyDescription(); break;
                case "_ECUSpecificationDescription": view = new ECUSpecificationDescription(); break;
                case "_ServerDescription": view = new ServerDescription(); break;
                case "_ServerTest": view = new ServerTest(); break;
                case "_AdjustECU": view = new AdjustECU(); break;
                case "_fingerPrint": view = new FingerPrint(); break;
                case "_showReadActivate": view = new showReadIO(); break;
                case "_adjustEcuProperties": return new EcuProperties();
                case "_OperationalData": return new OperationalData();
                default: throw new ArgumentException("No ECU view " + viewId);
            }
            view.Initialize(wrapper);
            view.ModelLoaded();
            return (FrameworkElement)view;
        }

        /// <summary>
        /// The model wrapper of an ECU view, null for a view that takes none. The server test and
        /// adjustment wrappers follow the product's server selection once Initialized, which the
        /// native model calls when it is set up.
        /// </summary>
        public static IModelWrapper CreateWrapper(string viewId)
        {
            switch (viewId)
            {
                case "_ElViewDTC": return new ElDTCModelWrapper();
                case "_showDTCs": return new FaultCodeModelWrapper(true);
                case "_ECUDescription": return new ECUDescModelWrapper();
                case "_ECUFamilyDescription": return new ECUFamilyDescModelWrapper();
                case "_ECUSpecificationDescription": return new ECUSpecDescModelWrapper();
                case "_ServerDescription": return new ServerDescModelWrapper();
                case "_ServerTest":
                    ServerTestModelWrapper serverTest = new ServerTestModelWrapper();
                    serverTest.Initialized();
                    return serverTest;
                case "_AdjustECU":
                    AdjustECUModelWrapper adjust = new AdjustECUModelWrapper();
                    adjust.Initialized();
                    return adjust;
                case "_fingerPrint": return new FingerPrintModelWrapper();
                case "_showReadActivate": return new ReadIOModelWrapper();
                default: return null;
            }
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
