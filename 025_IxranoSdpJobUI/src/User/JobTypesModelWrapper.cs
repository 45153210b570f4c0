using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.UserFramework.User;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.Job.User
{
    /// <summary>
    /// One job type offered on the start page: its name and the text shown on its button.
    /// </summary>
    public class JobTypesInfo
    {
        public string Name { get; set; }
        public string NamePresentation { get; set; }
    }

    /// <summary>
    /// Model wrapper of the start page (showAllJobTypes): the job types, the active job and the
    /// demo mode. The job's start and end reach the rest of the program through the "Job.*" events.
    /// </summary>
    public class JobTypesModelWrapper : ModelWrapper
    {
        /// <summary>The job types in the order of their buttons</summary>
        static readonly string[] JobTypeNames = { "Check", "RepairIXRANO", "Repair-IM", "Repair", "Maintain", "Rebuild", "Rebuild-IM", "Campaign", "BodyBuild" };

        /// <summary>The started job type, null when no job runs</summary>
        string _activeJobType;

        public event EventHandler<GenericEventArgs<List<JobTypesInfo>>> OnJobTypesInfo;

        /// <summary>The start page's resources; a string under a job type's name is its button text</summary>
        public IDictionary Resources { get; set; }

        /// <summary>Hands the job types to the start page once it has subscribed</summary>
        public void LoadJobTypes()
        {
            List<JobTypesInfo> infos = new List<JobTypesInfo>();
            foreach (string name in JobTypeNames)
            {
                infos.Add(new JobTypesInfo { Name = name, NamePresentation = NamePresentation(name) });
            }
            EventHandler<GenericEventArgs<List<JobTypesInfo>>> handler = OnJobTypesInfo;
            if (handler != null)
            {
                handler(this, new GenericEventArgs<List<JobTypesInfo>>(infos));
            }
        }

        /// <summary>A job type's button text: its string in the start page's resources, else its name</summary>
        public string NamePresentation(string name)
        {
            string text = Resources != null ? Resources[name] as string : null;
            return text ?? name;
        }

        /// <summary>Starts a job of the named type; a running job is ended first</summary>
        public void StartJobType(string name)
        {
            if (Array.IndexOf(JobTypeNames, name) < 0)
            {
                throw new ArgumentException("Unknown job type: " + name);
            }
            EndActiveJob(false);
            _activeJobType = name;
            Log.WriteDeveloperLogEvent("Job started: " + name);
            EventManager.Invoke("Job.JobTypeStarted", this, new GenericEventArgs<string>(name));
            EventManager.Invoke("Job.ShowJob", this, new GenericEventArgs<string>(name));
        }

        /// <summary>
        /// Starts what MIROTO's command line named, which its ParseArgumentHandler keeps in this
        /// thread's data slots "DemoFile" and "JobType": the demo with its file when demo mode may
        /// be opened (demoAllowed, as for File -> Demo), then the job type.
        /// </summary>
        public void StartFromCommandLine(bool demoAllowed)
        {
            string demoFile = Thread.GetData(Thread.GetNamedDataSlot("DemoFile")) as string;
            string jobType = Thread.GetData(Thread.GetNamedDataSlot("JobType")) as string;
            if (!String.IsNullOrEmpty(demoFile))
            {
                if (demoAllowed)
                    SetDemoFile(demoFile);
                else
                    Log.WriteInfoLogEvent("The demo file " + demoFile + " is not opened: demo mode is not allowed.");
            }
            if (!String.IsNullOrEmpty(jobType))
            {
                // The command line matches job types whatever their case
                StartJobType(Array.Find(JobTypeNames, name => String.Compare(name, jobType, true) == 0));
            }
        }

        /// <summary>
        /// Ends the running job. askUser is true when the user chose End job, who may then keep the job.
        /// </summary>
        public void EndActiveJob(bool askUser)
        {
            if (_activeJobType == null)
            {
                return;
            }
            if (askUser && !UserAgreesToEndJob())
            {
                return;
            }
            Log.WriteDeveloperLogEvent("Job ended: " + _activeJobType);
            _activeJobType = null;
            EventManager.Invoke("Job.JobTypeEnded", this, EventArgs.Empty);
        }

        bool UserAgreesToEndJob()
        {
            return MessageBox.Show("End the job " + _activeJobType + "?", "MIROTO",
                                   MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        /// <summary>Asks the application to close</summary>
        public void EndApplication()
        {
            EventManager.Invoke("Job.EndSDP3Application", this, new GenericEventArgs<bool>(false));
        }

        /// <summary>Lets the user pick a demo file and announces demo mode with it</summary>
        public void StartDemo()
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            if (dialog.ShowDialog() == true)
            {
                SetDemoFile(dialog.FileName);
            }
        }

        public void EndDemo()
        {
            EndActiveJob(false);
            SetDemoFile(null);
        }

        /// <summary>"Job.Demo" carries the demo file, or an empty text when demo mode ends</summary>
        void SetDemoFile(string fileName)
        {
            EventManager.Invoke("Job.Demo", this, new GenericEventArgs<string>(fileName ?? ""));
        }

        /// <summary>Shows the snapshot information; the user continues or cancels there</summary>
        public void StartProductSnapshot()
        {
            Ixrano.Sdp.Job.UI.ProductSnapshotInformationDialog dialog = new Ixrano.Sdp.Job.UI.ProductSnapshotInformationDialog();
            ProductSnapshotModelWrapper snapshot = new ProductSnapshotModelWrapper();
            dialog.Initialize(snapshot);
            dialog.ShowDialog();
            if (snapshot.Continued == true)
            {
                EventManager.Invoke("Job.ProductSnapshot", this, EventArgs.Empty);
            }
        }
    }
}
