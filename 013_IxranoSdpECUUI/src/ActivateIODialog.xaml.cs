/*
 * Lets the user switch input/output activations of an ECU on and off through toggle buttons, next
 * to an HTML description of the listed items. Initialize must run before the window loads, because
 * the Loaded handler, the command handlers and OnClosing all use the wrapper it stores and binds
 * as data context. On load each item gets a starting activation value and the description text is
 * built. A condition listener created in the constructor keeps IsActivationForbidden current, and
 * the activate command checks it before calling the wrapper.
 */
using System;
using System.Windows;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.ECU.User;
using System.Windows.Input;
using System.Windows.Controls;
using Ixrano.Sdp.UserFramework.UI;
using System.Text;
using System.Windows.Controls.SDP3Extensions;
using System.Windows.SDP3Extensions;


namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Interaction logic for ActivateIODialog.xaml
    /// </summary>
    public partial class ActivateIODialog : Window, IView
    {
        /// <summary>
        /// Set only by Initialize; stays null until then.
        /// </summary>
        private ReadIOModelWrapper _wrapper;
        private IOActivationConditionListener _activationListener;

        public ActivateIODialog()
        {
            InitializeComponent();
            Owner = System.Windows.Application.Current.MainWindow;
            Title = UIResources.Get<string>("ECU", "Activate");
            _activationListener = new IOActivationConditionListener();
            _activationListener.ActivationConditionStateChanged += new EventHandler<ConditionStateChangedEventArgs>(ActivationConditionStateChanged);
            WindowBehaviours.SetCanForceCloseWithPanicKey(this, true);
        }

        #region IView Members

        public void ModelLoaded()
        {
            // Not in use
        }

        public void ViewClosing()
        {
            // Not in use
        }

        /// <summary>
        /// Written by ActivationConditionStateChanged and read before each activation; true sends
        /// the activate command into its error path.
        /// </summary>
        public bool IsActivationForbidden { get; set; }

        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as ReadIOModelWrapper;

            foreach (IActivatable io in _wrapper.Activatables)
            {
                Activatable activatable = (Activatable)io;
                activatable.UpdateDeactivationValue();
            }
            
            if (_wrapper == null)
            {
                throw new ArgumentNullException("Wrong wrapper type in ActivateIODialog");
            }
            this.DataContext = _wrapper;

        }

        /// <summary>
        /// A failed condition check (IsOK false) forbids activation outright; otherwise State
        /// decides, e.g. IsOK true with State false allows it.
        /// </summary>
        private void ActivationConditionStateChanged(object sender, ConditionStateChangedEventArgs e)
        {
            if (e.IsOK)
            {
                this.IsActivationForbidden = e.State;
            }
            else
            {
                this.IsActivationForbidden = true;
            }
        }

        #endregion


        void ActivateIODialog_Loaded(object sender, RoutedEventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            foreach (IActivatable activatable in _wrapper.Activatables)
            {
                // Picks the starting value by the first kind that applies: a continuous IO with a
                // measurement uses the measurement's text, a discrete IO its first discrete value,
                // an Ixrano-state IO its first state value; an item matching none keeps its
                // current ActivationValue.
                if (activatable.IOService.IsContinuous && activatable.Measurement!= null)
                {
                    activatable.ActivationValue = activatable.Measurement.ToString();
                }
                else if (activatable.IOService.IsDiscrete && activatable.IOService.DiscreteValues.Count > 0)
                {
                    activatable.ActivationValue = activatable.IOService.DiscreteValues[0].ScommID;
                }
                else if (activatable.IOService.IsIxranoState && activatable.IOService.IxranoStateActivationValues.Count > 0)
                {
                    activatable.ActivationValue = activatable.IOService.IxranoStateActivationValues[0].ScommID;
                }

                // Only activatable items with a description add a heading and a paragraph to the
                // text.
                if (activatable.IOService.IsActivatable && activatable.IOService.Description != string.Empty)
                {
                    sb.Append(string.Format("<h1>{0}</h1><div/>", activatable.IOService.NamePresentation));
                    sb.Append(string.Format("<p>{0}</p><div/>", activatable.IOService.Description));
                    sb.Append("<BR>");
                }
            }

            _description.TryParseHTML(sb.ToString(), false);
        }

        void FilterActivatable(object sender, System.Windows.Data.FilterEventArgs e)
        {
            // Used as a collection view filter: an item is listed only if its IO service is
            // activatable, and anything that is not an IActivatable is hidden.
            IActivatable activatable = e.Item as IActivatable;
            if (activatable != null)
            {
                e.Accepted = activatable.IOService.IsActivatable;
            }
            else
            {
                e.Accepted = false;
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            _wrapper.ResetAllPins();
            _activationListener.ActivationConditionStateChanged -= new EventHandler<ConditionStateChangedEventArgs>(ActivationConditionStateChanged);
            _activationListener.Dispose();
        }

        void CanExecuteActivateIO(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is always enabled; whether activation is allowed is checked only when it
            // runs.
            e.CanExecute = true;
        }

        void ActivateIOExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            IActivatable activatable = e.Parameter as IActivatable;
            // The toggle that raised the command already holds its new state, so IsChecked tells
            // which way the user switched; an indeterminate toggle or a missing item does nothing.
            System.Windows.Controls.Primitives.ToggleButton button = e.OriginalSource as System.Windows.Controls.Primitives.ToggleButton;

            if (button == null)
            {
                return;
            }

            if (button.IsChecked == null || activatable == null)
            {
                return;
            }

            // Only two-state toggles are handled; a three-state toggle passes both branches and
            // does nothing.
            if (button.IsThreeState == false)
            {
                if ((bool)button.IsChecked)
                {
                    try
                    {
                        // Throwing sends a forbidden activation into the same catch as a failed
                        // Activate: the toggle is unchecked, the condition message is shown and
                        // the dialog closes.
                        if (IsActivationForbidden == true)
                        {
                            throw new Exception("Activation is forbidden");
                        }
                        _wrapper.Activate(activatable);
                    }
                    catch (Exception)
                    {
                        button.IsChecked = false;
                        ExtendedMessageBox m = new ExtendedMessageBox();
                        m.Show(UIResources.Get<string>("ECU", "ActivationConditionKey"), UIResources.Get<string>("ECU", "ActivationConditionTitleKey"), UIResources.Get<string>("ECU", "ActivationConditionOkButtonKey"), ExtendedMessageBoxImage.Error);
                        Close();
                    }
                    // Returning keeps the deactivation branch below from running after an
                    // activation attempt.
                    return;
                }
            }

            if (button.IsThreeState == false)
            {
                if (button.IsChecked.Value != true)
                {
                    try
                    {
                        // Deactivates first, then resets the pin named by the item's IO; if either
                        // throws, the message is shown and the dialog closes.
                        _wrapper.Deactivate(activatable);
                        _wrapper.ResetPin(activatable.IOService.IO.Name);
                    }
                    catch (Exception ex)
                    {
                        ExtendedMessageBox m = new ExtendedMessageBox();
                        m.Show(ex.Message, "DeactivationFailure", ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Warning);
                        Close();
                    }
                }
            }

        }
   }
}
