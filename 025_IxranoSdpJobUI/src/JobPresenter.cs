using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Ixrano.Sdp.Authorizer.Enterprise;
using Ixrano.Sdp.Circuit.UI;
using Ixrano.Sdp.Circuit.User;
using Ixrano.Sdp.ECU.UI;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Job.User;
using Ixrano.Sdp.Product.UI;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFunction.UI;
using Ixrano.Sdp.UserFunction.User;
using Product2.usr;

namespace Ixrano.Sdp.Job.UI
{
    /// <summary>
    /// Creates the Job component's screens with their model wrappers, for the main window's
    /// workspaces: the start page ("BC=showAllJobTypes") and the screen of a started job
    /// ("BC=centralwidget").
    /// </summary>
    public static class JobPresenter
    {
        public static FrameworkElement ShowStartPage()
        {
            showAllJobTypes view = new showAllJobTypes();
            JobTypesModelWrapper wrapper = new JobTypesModelWrapper();
            view.Initialize(wrapper);
            wrapper.LoadJobTypes();
            view.ModelLoaded();
            // What the command line names starts once the main window is up; a demo only when
            // authorized, the condition of File -> Demo. The main window's title names the job by its
            // Tag, as the start page's buttons set it.
            view.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                EventHandler<GenericEventArgs<string>> named = (s, e) => System.Windows.Application.Current.MainWindow.Tag = wrapper.NamePresentation(e.Value);
                Ixrano.Sdp.EventBroker.EventManager.Event<GenericEventArgs<string>>("Job.JobTypeStarted").Activated += named;
                try
                {
                    wrapper.StartFromCommandLine(AuthorizerEnterpriseManager.Instance.Status == LicenseValidityStatus.AUTHORIZED);
                }
                finally
                {
                    Ixrano.Sdp.EventBroker.EventManager.Event<GenericEventArgs<string>>("Job.JobTypeStarted").Activated -= named;
                }
            }));
            return view;
        }

        /// <summary>The screen of a job type, as "Job.ShowJob" names it</summary>
        public static FrameworkElement ShowJob(string jobType)
        {
            JobType view;
            switch (jobType)
            {
                case "Check": view = new CheckProduct(); break;
                case "RepairIXRANO":
                case "Repair-IM":
                case "Repair": view = new repairProduct(); break;
                case "Maintain": view = new MaintainProduct(); break;
                case "Rebuild":
                case "Rebuild-IM": view = new RebuildProduct(); break;
                case "BodyBuild": view = new BodyBuildProduct(); break;
                case "Campaign":
                    // The campaign's steps come from the BriraRen component (037), whose native half is absent
                    showCampaign campaign = new showCampaign();
                    campaign.Initialize(new CampaignJobModelWrapper(new List<string>()));
                    campaign.ModelLoaded();
                    return campaign;
                default: throw new ArgumentException("No screen for job type " + jobType);
            }
            view.Initialize(new JobModelWrapper());
            view.ModelLoaded();
            for (int i = 0; i < Views.GetLength(0); i++)
            {
                // A place is filled while it is empty: a tab whose XAML holds places of its own keeps them
                object place = view.FindName(Views[i, 0]);
                ContentControl control = place as ContentControl;
                Grid grid = place as Grid;
                if ((control == null || control.Content != null) && grid == null)
                    continue;
                IModelWrapper wrapper;
                FrameworkElement shown = ShowView(Views[i, 1], out wrapper);
                view.Hold(shown as IView, wrapper);
                if (control != null)
                {
                    control.Content = shown;
                }
                else
                {
                    // A grid place holds several views, one row each
                    grid.RowDefinitions.Add(new RowDefinition());
                    Grid.SetRow(shown, grid.Children.Count);
                    grid.Children.Add(shown);
                }
            }
            return view;
        }

        /// <summary>
        /// The view of a view id with its model wrapper, as EcuPresenter creates the ECU
        /// component's views (the views of the other ids are the ECU component's).
        /// </summary>
        private static FrameworkElement ShowView(string viewId, out IModelWrapper wrapper)
        {
            IView view;
            switch (viewId)
            {
                case "TheVehicleIdentification": view = new VehicleIdentification(); break;
                case "_specificationOverview": view = new specificationOverview(); break;
                case "elRelatedFpc": view = new ElRelatedFpc(); break;
                case "TheSopsRevision": view = new SopsRevision(); break;
                case "functionalNavigatorView": view = new functionalNavigator(); break;
                case "_programRebuildExternal": view = new ProgramRebuildExternal(); break;
                case "_programRebuildLocal": view = new ProgramRebuildLocal(); break;
                case "_showAdjustableProperties": view = new AdjustableProperties(); break;
                case "_CircuitDescription": view = new showCircuitDescription(); break;
                case "_CircuitDiagramViewer": view = new CircuitDiagramViewer(); break;
                case "_UserFunctionCategoryDescription": view = new showUserFunctionCategoryDescription(); break;
                case "_UserFunctionDescription": view = new showUserFunctionDescription(); break;
                case "showFunctionalDiagram": view = new FunctionalDiagram(); break;
                case "_FunctionTest": view = new FunctionTest(); break;
                case "showFunctionAdjust": view = new FunctionAdjust(); break;
                case "_ioLogger": wrapper = null; return new IoLogger();
                default: return EcuPresenter.ShowView(viewId, out wrapper);
            }
            wrapper = CreateWrapper(viewId);
            view.Initialize(wrapper);
            view.ModelLoaded();
            return (FrameworkElement)view;
        }

        /// <summary>
        /// The model wrapper a view id's view is created with, the Product component's made by their
        /// presenters together with their models; null for a view that takes none
        /// </summary>
        public static IModelWrapper CreateWrapper(string viewId)
        {
            switch (viewId)
            {
                case "TheVehicleIdentification":
                    VehicleIdentificationPresenter identification = new VehicleIdentificationPresenter();
                    IModelWrapper identificationWrapper = identification.CreateVehicleIdentificationWrapper();
                    identification.CreateVehicleIdentificationReceiver(identificationWrapper);
                    return identificationWrapper;
                case "_specificationOverview": return new SpecificationOverviewPresenter().CreateSpecOverviewWrapper();
                case "elRelatedFpc":
                    ElRelatedFpcPresenter fpc = new ElRelatedFpcPresenter();
                    IModelWrapper fpcWrapper = fpc.CreateElRelatedFpcWrapper();
                    fpc.CreateElRelatedFpcReceiver(fpcWrapper);
                    return fpcWrapper;
                case "TheSopsRevision": return new SopsRevisionPresenter().CreateSopsRevisionWrapper();
                case "functionalNavigatorView": return new FunctionalNavigatorModelWrapper();
                case "_programRebuildExternal":
                case "_programRebuildLocal":
                    ProgramRebuildPresenter rebuild = new ProgramRebuildPresenter();
                    ProgramRebuildModelWrapper rebuildWrapper = (ProgramRebuildModelWrapper)rebuild.CreateProgramRebuildWrapper();
                    rebuild.CreateProgramRebuildReceiver(rebuildWrapper);
                    // The local rebuild list follows the product selection once Initialized, as the native model calls it
                    if (viewId == "_programRebuildLocal")
                        rebuildWrapper.Initialized();
                    return rebuildWrapper;
                case "_showAdjustableProperties":
                    AdjustablePropertiesPresenter adjustable = new AdjustablePropertiesPresenter();
                    IModelWrapper adjustableWrapper = adjustable.CreateAdjustPropertiesWrapper();
                    adjustable.CreateAdjustPropertiesReceiver(adjustableWrapper);
                    return adjustableWrapper;
                case "_CircuitDescription": return new CircuitDescModelWrapper();
                case "_CircuitDiagramViewer": return new CircuitDiagramViewerModelWrapper();
                case "_UserFunctionCategoryDescription": return new UserFunctionCategoryDescModelWrapper();
                case "_UserFunctionDescription": return new UserFunctionDescModelWrapper();
                case "showFunctionalDiagram": return new FunctionalDiagramModelWrapper();
                case "_FunctionTest": return new FunctionTestModelWrapper();
                case "showFunctionAdjust": return new FunctionAdjustModelWrapper();
                default: return EcuPresenter.CreateWrapper(viewId);
            }
        }

        /// <summary>The view id of the first view that goes into a place of that name, null for none</summary>
        public static string ViewOf(string place)
        {
            for (int i = 0; i < Views.GetLength(0); i++)
            {
                if (Views[i, 0] == place)
                    return Views[i, 1];
            }
            return null;
        }

        /// <summary>
        /// The components' views a job screen holds: the name of their place, their view id. The
        /// places productDescription, ufProductDescription, electricalNavigator,
        /// piSpecViewLocalRebuild, showPinList and elPlacementTab have model wrappers (033, 006)
        /// but no view in the commit, and stay empty.
        /// </summary>
        private static readonly string[,] Views =
        {
            { "elErrorCodeTab", "_ElViewDTC" }, { "ufErrorCodeTab", "_showDTCs" },
            { "ecuDescription", "_ECUDescription" }, { "ecuFamilyDescription", "_ECUFamilyDescription" },
            { "serverDescription", "_ServerDescription" }, { "serverTest", "_ServerTest" },
            { "piECUSpecificationDescription", "_ECUSpecificationDescription" },
            { "serverAdjustment", "_AdjustECU" }, { "elAdjustmentTab", "_AdjustECU" },
            { "elPropertyTab", "_adjustEcuProperties" }, { "elOperationalDataTab", "_OperationalData" },
            { "piVehicleIdentification", "TheVehicleIdentification" }, { "piSpecificationOverview", "_specificationOverview" },
            { "piElRelatedFpc", "elRelatedFpc" }, { "piSopsRevision", "TheSopsRevision" },
            { "functionalNavigator", "functionalNavigatorView" }, { "programRebuildExternal", "_programRebuildExternal" },
            { "elLocalRebuildTab", "_programRebuildLocal" }, { "adjustableProperties", "_showAdjustableProperties" },
            { "elLoggerTab", "_ioLogger" },
            { "circuitShowIO", "_CircuitDescription" }, { "circuitShowIO", "_showReadActivate" },
            { "showComponents", "_CircuitDiagramViewer" },
            { "ufFunctionCategoryDescription", "_UserFunctionCategoryDescription" },
            { "ufUserFunctionDescription", "_UserFunctionDescription" }, { "functionalDiagram", "showFunctionalDiagram" },
            { "ufControlTab", "_FunctionTest" }, { "ufUserAdjustmentDiagramTab", "showFunctionAdjust" },
        };
    }
}
