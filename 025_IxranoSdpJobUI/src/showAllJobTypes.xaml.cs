using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Ixrano.Sdp.Job.User;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.LogHandler;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Input;
using Ixrano.Sdp.UserFramework;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.Job.UI
{
    /// <summary>
    /// Static commands for Job Button that are used when clicking the job buttons inside the Job Menu.
    /// </summary>
    public static class JobCommands
    {
        /// <summary>
        /// Routed command for the Job Button.
        /// </summary>
        public readonly static RoutedCommand JobButton = new RoutedCommand("JobButton", typeof(JobCommands));
    }

    /// <summary>
    /// Show All JobTypes view class for the Product, containing the Job Dock.
    /// </summary>
    public partial class showAllJobTypes : UserControl, IView
    {
        #region Dependency properties
        
        /// <summary>
        /// Identifies the JobTypesModelWrapper dependency property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty WrapperProperty = DependencyProperty.Register(
            "Wrapper",
            typeof(JobTypesModelWrapper),
            typeof(showAllJobTypes),
            new UIPropertyMetadata(null));

        #endregion

        #region Private fields

        /// <summary>
        /// This field is replaced by each OnJobTypesInfo event and may then hold null.
        /// </summary>
        private List<JobTypesInfo> jobTypesInfos = new List<JobTypesInfo>();

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor. Initializes the component from the XAML code.
        /// </summary>
        public showAllJobTypes()
        {
            InitializeComponent();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// JobTypesModelWrapper specific property to narrow down the interface type IModelWrapper to JobTypesModelWrapper.
        /// </summary>
        public JobTypesModelWrapper Wrapper
        {
            get { return (JobTypesModelWrapper)GetValue(WrapperProperty); }
            set { SetValue(WrapperProperty, value); }
        }

        #endregion

        #region IView Members

        /// <summary>
        /// Used instead of the constructor because the model wrapper is not given until this method is called.
        /// Sets the model wrapper and pass the view resources to the model wrapper.
        /// Subscribes to events from the model.
        /// </summary>
        /// <param name="wrapper">The wrapping model for this view, base for JobTypesModelWrapper.</param>
        public void Initialize(IModelWrapper wrapper)
        {
            // The "as" cast yields null for any other wrapper type, so a wrong type and a null
            // argument both end up in the throw below.
            this.Wrapper = wrapper as JobTypesModelWrapper;
            if (this.Wrapper == null)
            {
                throw new ArgumentException("Wrapper");
            }
            // The model wrapper receives this view's resource dictionary, so resources it looks up
            // must be declared in this control.
            this.Wrapper.Resources = this.Resources;

            // Only the wrapper event is subscribed here; menu and application events wait for
            // ModelLoaded, when the event broker is ready.
            SubscribeForinternalEvents();
        }

        /// <summary>
        /// Called when the model has finished loading all data and are ready for use.
        /// This means that the event broker is ready to send and receive events.
        /// Subscribes to the menu item events that this view is responsible for.
        /// </summary>
        public void ModelLoaded()
        {
            // Each menu key used below must already be in MenuEvents.MenuItems at this point, or
            // the indexer lookup fails.
            SubscribeForExternalEvents();
        }

        /// <summary>
        /// Called when the host starts to shutdown.
        /// Unsubscribes to all events.
        /// </summary>
        public void ViewClosing()
        {
            // The unsubscribe methods must use the same handlers and keys as the subscribe
            // methods, or handlers stay attached after closing.
            UnsubscribeForinternalEvents();
            UnsubscribeForExternalEvents();
        }

        #endregion

        #region private methods

        private void SubscribeForinternalEvents()
        {
            Wrapper.OnJobTypesInfo += new EventHandler<GenericEventArgs<List<JobTypesInfo>>>(OnJobTypesInfo);
        }

        private void UnsubscribeForinternalEvents()
        {
            // A new delegate over the same method compares equal, so this removes the handler
            // added in SubscribeForinternalEvents.
            Wrapper.OnJobTypesInfo -= new EventHandler<GenericEventArgs<List<JobTypesInfo>>>(OnJobTypesInfo);
        }

        private void SubscribeForExternalEvents()
        {
            MenuEvents.MenuItems["MainMenuFileDemoOpen"].Clicked += MainMenuFileDemoOpen_Clicked;
            MenuEvents.MenuItems["MainMenuFileDemoEnd"].Clicked += MainMenuFileDemoEnd_Clicked;
            MenuEvents.MenuItems["MainMenuFileEndJob"].Clicked += MainMenuFileEndJob_Clicked;
            MenuEvents.MenuItems["MainMenuFileSnapshot"].Clicked += MainMenuFileSnapshot_Clicked;
            EventManager.Event<EventArgs>("Application.SDP3ApplicationEnding").Activated += AppEvents_SDP3ApplicationEnding;
        }

        private void UnsubscribeForExternalEvents()
        {
            MenuEvents.MenuItems["MainMenuFileDemoOpen"].Clicked -= MainMenuFileDemoOpen_Clicked;
            MenuEvents.MenuItems["MainMenuFileDemoEnd"].Clicked -= MainMenuFileDemoEnd_Clicked;
            MenuEvents.MenuItems["MainMenuFileEndJob"].Clicked -= MainMenuFileEndJob_Clicked;
            MenuEvents.MenuItems["MainMenuFileSnapshot"].Clicked -= MainMenuFileSnapshot_Clicked;
            EventManager.Event<EventArgs>("Application.SDP3ApplicationEnding").Activated -= AppEvents_SDP3ApplicationEnding;
        }

        #endregion

        #region JobButton events

        /// <summary>
        /// Event handler enabling the Job Button routed command.
        /// Sets can execute responsibility to true for Job Button.
        /// </summary>
        /// <param name="sender">Source of this event.</param>
        /// <param name="e">Event parameter that bubbles up and can be handled by other shown views in hosting application.</param>
        private void JobButtonCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Job buttons and their shortcuts are always enabled; whether a job can start is left
            // to StartJobType.
            e.CanExecute = true;
        }

        /// <summary>
        /// Event handler for executed Job Button command.
        /// Starts a new Job and switches to that view.
        /// </summary>
        /// <param name="sender">Source of event.</param>
        /// <param name="e">Event parameter that bubbles up and can be handled by other shown views in hosting application.
        /// e.Parameter is the JobTypesInfo for the Job Button</param>
        private void JobButtonExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The previous override cursor is saved so the finally block restores it, even when it
            // was null.
            Cursor oldCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.AppStarting;
            // The cast runs before the try block, so a parameter of another type throws without
            // being logged.
            JobTypesInfo jobInfo = (JobTypesInfo)e.Parameter;

            try
            {
                if (jobInfo != null && Wrapper != null)
                {
                    // The main window's Tag is set before the job starts, so it holds the display
                    // name even if StartJobType throws.
                    System.Windows.Application.Current.MainWindow.Tag = jobInfo.NamePresentation;
                    Wrapper.StartJobType(jobInfo.Name);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from starting a job are logged and swallowed, so the command handler
                // never lets them propagate.
                Log.WriteErrorLogEvent("Exception caught in method JobButtonExecuted.\nError message: " + ex.Message
                        + "\nStacktrace: " + ex.StackTrace);
            }
            finally
            {
                Mouse.OverrideCursor = oldCursor;
            }
        }

        #endregion

        #region EndSDP3Button related methods

        /// <summary>
        /// EndSDP3Button Clicked event.
        /// Ends the application.
        /// </summary>
        /// <param name="sender">Source of this event.</param>
        /// <param name="e">Event parameter that bubbles up and can be handled by other shown views in hosting application.</param>
        private void EndSDP3Button_Clicked(object sender, RoutedEventArgs e)
        {
            Wrapper.EndApplication();
        }

        /// <summary>
        /// SDP3ApplicationEnding event.
        /// Ends the active job.
        /// </summary>
        /// <param name="sender">Source of this event.</param>
        /// <param name="args">Event parameters.</param>
        private void AppEvents_SDP3ApplicationEnding(object sender, EventArgs args)
        {
            // When the application ends, the active job is ended with false, while the End Job
            // menu item passes true.
            Wrapper.EndActiveJob(false);
            this.Focus();
        }
        #endregion

        #region MenuItems Clicked events

        private void MainMenuFileEndJob_Clicked(object Sender, EventArgs e)
        {
            Wrapper.EndActiveJob(true);
        }

        private void MainMenuFileDemoOpen_Clicked(object Sender, EventArgs e)
        {
            // Demo start and end have no catch block, so exceptions propagate to the menu caller,
            // but the cursor is still restored.
            Cursor oldCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.AppStarting;

            try
            {
                Wrapper.StartDemo();
            }
            finally
            {
                Mouse.OverrideCursor = oldCursor;
            }
        }

        private void MainMenuFileDemoEnd_Clicked(object Sender, EventArgs e)
        {
            Cursor oldCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.AppStarting;

            try
            {
                Wrapper.EndDemo();
            }
            finally
            {
                Mouse.OverrideCursor = oldCursor;
            }
        }

        private void MainMenuFileSnapshot_Clicked(object Sender, EventArgs e)
        {
            Wrapper.StartProductSnapshot();
        }

        #endregion

        #region Event methods

        /// <summary>
        /// Event handler for the job types information.
        /// </summary>
        /// <param name="sender">Source of this event.</param>
        /// <param name="e">Event parameters containing <see cref="List{JobTypesInfo}"/> information.</param>
        private void OnJobTypesInfo(object sender, GenericEventArgs<List<JobTypesInfo>> e)
        {
            // A null event argument throws, while a null list inside it is accepted and only stops
            // the method.
            if (e == null)
            {
                throw new ArgumentNullException("GenericEventArgs<List<JobTypesInfo>> is null");
            }

            // The field is assigned before the null check, so a null list also clears the
            // previously stored list.
            jobTypesInfos = e.Value;

            if (jobTypesInfos == null)
            {
                return;
            }

            // Focus is moved to this control, where the Ctrl shortcuts added below are registered
            // as input bindings.
            this.Focus();

            // Create buttons and add to Panel
            foreach (JobTypesInfo jobTypesInfo in jobTypesInfos)
            {
                // Create button
                Button newJobButton = new Button();
                // Buttons are appended to the panel and never removed, so a second event adds a
                // second set of buttons.
                newJobButton.Content = jobTypesInfo.NamePresentation;
                newJobButton.MinHeight = 20;
                newJobButton.MinWidth = 80;
                newJobButton.Padding = new Thickness(20, 3, 20, 3);
                newJobButton.Margin = new Thickness(2, 2, 2, 2);
                // The same JobTypesInfo goes into Tag and CommandParameter, and JobButtonExecuted
                // reads it from the command parameter.
                newJobButton.Tag = jobTypesInfo;
                newJobButton.Command = JobCommands.JobButton;
                newJobButton.CommandParameter = jobTypesInfo;
                // The AutomationId uses Name and not NamePresentation, so automation lookups stay
                // stable whatever the display text is.
                Button jobButton = newJobButton;

                // Set an AutomationId that is unique for each job type
                AutomationProperties.SetAutomationId(jobButton, String.Format("ShowAllJobTypes.Button.{0}", jobTypesInfo.Name));

                // Add the new created button to Panel
                jobButtonListLayout.Children.Add(jobButton);

                // Only the six names below get a shortcut; other job types get a button without
                // one.
                InputBinding jobInputBinding = null;

                // Each shortcut is added to this view's InputBindings, so repeated events add the
                // same gesture again, and the earliest binding wins.
                if (jobTypesInfo.Name == "RepairIXRANO")
                {
                    jobInputBinding = new InputBinding(jobButton.Command, new KeyGesture(Key.A, ModifierKeys.Control));
                }
                else if (jobTypesInfo.Name == "Rebuild")
                {
                    jobInputBinding = new InputBinding(jobButton.Command, new KeyGesture(Key.R, ModifierKeys.Control));
                }
                else if (jobTypesInfo.Name == "Check")
                {
                    jobInputBinding = new InputBinding(jobButton.Command, new KeyGesture(Key.C, ModifierKeys.Control));
                }
                else if (jobTypesInfo.Name == "Maintain")
                {
                    jobInputBinding = new InputBinding(jobButton.Command, new KeyGesture(Key.M, ModifierKeys.Control));
                }
                else if (jobTypesInfo.Name == "Campaign")
                {
                    // Campaign uses Ctrl+E because Ctrl+C is already taken by Check.
                    jobInputBinding = new InputBinding(jobButton.Command, new KeyGesture(Key.E, ModifierKeys.Control));
                }
                else if (jobTypesInfo.Name == "BodyBuild")
                {
                    jobInputBinding = new InputBinding(jobButton.Command, new KeyGesture(Key.B, ModifierKeys.Control));
                } 
                
                if (jobInputBinding != null)
                {
                    // The shortcut passes the same JobTypesInfo as the button, so pressing either
                    // starts the same job.
                    jobInputBinding.CommandParameter = jobButton.CommandParameter;
                    this.InputBindings.Add(jobInputBinding);
                }
            }
        }

        #endregion
    }
}
