using System;
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.ECU.UI;
using Ixrano.Sdp.Job.User;
using Ixrano.Sdp.UserFramework;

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
                case "Repair-IM": view = new repairProduct(); break;
                case "Maintain": view = new MaintainProduct(); break;
                case "Rebuild": view = new RebuildProduct(); break;
                case "BodyBuild": view = new BodyBuildProduct(); break;
                default: throw new ArgumentException("No screen for job type " + jobType);
            }
            view.Initialize(new JobModelWrapper());
            view.ModelLoaded();
            for (int i = 0; i < EcuViews.GetLength(0); i++)
            {
                ContentControl place = view.FindName(EcuViews[i, 0]) as ContentControl;
                if (place != null)
                    place.Content = EcuPresenter.ShowView(EcuViews[i, 1]);
            }
            return view;
        }

        /// <summary>The ECU component's screens a job screen holds: the name of their place, their view id</summary>
        private static readonly string[,] EcuViews =
        {
            { "elErrorCodeTab", "_ElViewDTC" }, { "ufErrorCodeTab", "_showDTCs" },
            { "ecuDescription", "_ECUDescription" }, { "ecuFamilyDescription", "_ECUFamilyDescription" },
            { "serverDescription", "_ServerDescription" }, { "serverTest", "_ServerTest" },
            { "piECUSpecificationDescription", "_ECUSpecificationDescription" },
        };
    }
}
