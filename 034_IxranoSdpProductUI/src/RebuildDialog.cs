/*
 * Lets the user choose values for rebuild properties, preview each property's explanation, and
 * then run or abandon a local rebuild through the program rebuild wrapper. The list is bound to
 * the caller's collection and sorted by NamePresentation. Combo box and spin box edits go to the
 * wrapper as they happen, and a combo change also passes the whole list back for update. OK asks
 * for confirmation, clamps continuous values of properties marked as other, performs the rebuild,
 * gathers rebuild items and restores; Cancel only restores. Both paths show a wait cursor and
 * close the dialog even when the wrapper throws.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;

using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.Measurement;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFramework.UI;

using System.Windows.Input;
using System.IO;
using System.ComponentModel;

namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// Interaction logic for RebuildDialog.xaml
    /// </summary>
    public partial class RebuildDialog : Window
    {
        private string _imagePath;
        private ProgramRebuildModelWrapper _wrapper;
        public ObservableCollection<RebuildProperty> RebuildPropertyList { get; set; }
        public RebuildDialog(IModelWrapper wrapper, ObservableCollection<RebuildProperty> propertyList)
        {
            InitializeComponent();                    
            _wrapper = wrapper as ProgramRebuildModelWrapper;
            RebuildPropertyList = propertyList;
            _PropertyList.ItemsSource = RebuildPropertyList;
            _PropertyList.Items.SortDescriptions.Add(new SortDescription("NamePresentation", ListSortDirection.Ascending));
            _PropertyList.DataContext = this;

            // Resolved against the current working directory once, at construction, so later
            // directory changes do not affect it.
            _imagePath = System.IO.Path.GetFullPath("./Product/media/common/");
        }

        private void RebuildDialog_Load(object sender, RoutedEventArgs e)
        {
            // Preselects the first row so a selection change happens on load; an empty list leaves
            // nothing selected.
            if (_PropertyList.Items.Count > 0)
            {
                _PropertyList.SelectedIndex = 0;
            }
        }

        private void PropertyList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView listView = sender as ListView;
            RebuildProperty prop = listView.SelectedItem as RebuildProperty;
            if (prop != null)
            {
                // The explanation holds a path marker that is replaced by the absolute media
                // folder so image references in the HTML resolve; the property name is then
                // prepended in bold.
                string temp = prop.Explanation.Replace(@"@P@A@T@H@", _imagePath);
                string text = "<b>" + prop.NamePresentation + "</b>" + temp;
                _rebuildDialogBrowser.TryParseHTML(text, false);
            }
        }

        private void _Ok_Click(object sender, RoutedEventArgs e)
        {

            // Without a selected row the click does nothing and the dialog stays open.
            if (_PropertyList.SelectedItem == null)
            {
                return;
            }

            string header = ProductUIResources.GetResourceText("RebuildProductHdr");
            string question = ProductUIResources.GetResourceText("RebuildConfirmQuestion");

            ExtendedMessageBox messageBox = new ExtendedMessageBox() { Owner = this };

            ExtendedMessageBoxResult result = messageBox.Show(question, header,
                ExtendedMessageBoxButton.YesNo, ExtendedMessageBoxImage.Question);                        
            
            if (result == ExtendedMessageBoxResult.Yes)
            {
                // Both the window cursor and the application-wide override cursor are saved and
                // set to wait; the finally block puts both back before closing.
                Cursor oldCursor = this.Cursor;
                Cursor oldMouseOverrideCursor = Mouse.OverrideCursor;
                this.Cursor = Cursors.Wait;
                Mouse.OverrideCursor = Cursor;
                try
                {
                    
                    // when cherry picking, Set value to min of continious parameter if current value < min or > max for the parameter
                    double continValue = 0;
                    IContinuousMeasurement continMeasurement;
                    try
                    {
                        // For each property marked as other, the continuous measurement stored in
                        // its Tag is read and a value outside MinValue to MaxValue is replaced by
                        // MinValue: with range 0 to 10, a value of 12 becomes 0 and 5 stays 5. If
                        // the Tag is not continuous, 0 is written and an error logged. Each such
                        // property gets its value written and then a spec update with no specific
                        // property.
                        foreach (RebuildProperty prop in RebuildPropertyList)
                        {
                            if (prop.IsOther && (prop.Measurement.Tag != null))
                            {
                                continMeasurement = prop.Measurement.Tag as IContinuousMeasurement;
                                if (continMeasurement != null)
                                {
                                    continValue = continMeasurement.Value;
                                    if (continValue < continMeasurement.MinValue ||
                                        continValue > continMeasurement.MaxValue)
                                    {
                                        continValue = continMeasurement.MinValue;
                                    }
                                }
                                else
                                {
                                    continValue = 0;
                                    string sMsg = "Error while performing local rebuild: No continous Value when <prop.IsOther>";
                                    Ixrano.Sdp.LogHandler.Log.WriteErrorLogEvent(sMsg);
                                }
                                _wrapper.UpdateContinuousValue(prop, continValue);
                                _wrapper.PerformSpecUpdateForLocalRebuild(null);
                            }
                        }


                        // The rebuild is performed, its items gathered and the local rebuild state
                        // restored, in that order. An exception in the loop or in these calls is
                        // logged and skips the remaining steps, but the dialog still closes.
                        _wrapper.PerformLocalRebuild();
                        _wrapper.GetProductRebuildItems();
                        _wrapper.RestoreLocalRebuild();
                    }
                    catch (Exception ex)
                    {
                        string msg = "Error while performing local rebuild: " + ex.Message;
                        Ixrano.Sdp.LogHandler.Log.WriteErrorLogEvent(msg);
                    }
                }
                finally
                {                    
                    this.Cursor = oldCursor;
                    Mouse.OverrideCursor = oldMouseOverrideCursor;
                    Close();
                }
            }
        }

        private void _Cancel_Click(object sender, RoutedEventArgs e)
        {
            Cursor oldCursor = this.Cursor;
            Cursor oldMouseOverrideCursor = Mouse.OverrideCursor;
            this.Cursor = Cursors.Wait;
            Mouse.OverrideCursor = Cursor;
            try
            {
                // Undoes the local rebuild changes made by the edit handlers; a failure is only
                // logged.
                _wrapper.RestoreLocalRebuild();
            }
            catch (Exception ex)
            {
                string msg = "Error while restoring sops after cancelled local rebuild: " + ex.Message;
                Ixrano.Sdp.LogHandler.Log.WriteErrorLogEvent(msg);
            }
            finally
            {
                this.Cursor = oldCursor;
                Mouse.OverrideCursor = oldMouseOverrideCursor;
                Close();
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox != null)
            {
                // The drop-down is closed as soon as a selection is made.
                comboBox.IsDropDownOpen = false;

                IDiscreteValue selMeasurement = comboBox.SelectedItem as IDiscreteValue;

                RebuildProperty rebuildProperty = comboBox.DataContext as RebuildProperty;
                if (selMeasurement != null)
                {                    
                    // The entry named other flags the property for a free continuous value and any
                    // other entry clears the flag; a null selection returns before anything is
                    // written.
                    if(selMeasurement.Name == "other")
                    {
                        // cherry picking
                        rebuildProperty.IsOther = true;
                    }
                    else
                    {
                        rebuildProperty.IsOther = false;
                    }
                }
                else
                {
                    return;
                }

                string value = selMeasurement.Name;
                if (rebuildProperty != null && value != null)
                {
                    Cursor oldCursor = this.Cursor;
                    Cursor oldMouseOverrideCursor = Mouse.OverrideCursor;
                    this.Cursor = Cursors.Wait;
                    Mouse.OverrideCursor = Cursor;
                    try
                    {
                        // The discrete choice is written first; for other, the continuous value is
                        // then clamped as on OK. A spec update for this property follows and the
                        // full property list is passed to the wrapper. Errors are logged, the
                        // cursor is restored, and the dialog stays open.
                        _wrapper.UpdateDiscreteValue(rebuildProperty, value);
                        if (rebuildProperty.IsOther && (rebuildProperty.Measurement.Tag != null))
                        {
                            double continValue = 0;
                            IContinuousMeasurement continMeasurement = rebuildProperty.Measurement.Tag as IContinuousMeasurement;
                            if (continMeasurement != null)
                            {
                                continValue = continMeasurement.Value;
                                if (continValue < continMeasurement.MinValue ||
                                    continValue > continMeasurement.MaxValue)
                                {
                                    continValue = continMeasurement.MinValue;
                                }
                            }
                            else
                            {
                                continValue = 0;
                                string sMsg = "Error while performing local rebuild: No Continious Value when <prop.IsOther>";
                                Ixrano.Sdp.LogHandler.Log.WriteErrorLogEvent(sMsg);
                            }
                            _wrapper.UpdateContinuousValue(rebuildProperty, continValue);
                        }
                        _wrapper.PerformSpecUpdateForLocalRebuild(rebuildProperty);
                        _wrapper.UpdateAllPropertiesForThisLocalRebuild(RebuildPropertyList);
                    }
                    catch (Exception ex)
                    {
                        string msg = "Error while performing local rebuild: " + ex.Message;
                        Ixrano.Sdp.LogHandler.Log.WriteErrorLogEvent(msg);
                    }
                    finally
                    {
                        this.Cursor = oldCursor;
                        Mouse.OverrideCursor = oldMouseOverrideCursor;
                    }
                }
            }
        }

        private void NumericUpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            NumericUpDown numericUpDown = sender as NumericUpDown;
            RebuildProperty prop = numericUpDown.Tag as RebuildProperty;
            
            
            if (numericUpDown != null)
            {
                // Reads the control's numeric Value rather than the string event payload and
                // writes it unclamped for the property held in the control's Tag.
                double value = numericUpDown.Value;
                if (prop != null)
                {
                    _wrapper.UpdateContinuousValue(prop, value);
                }
            }
        }
    }
}
