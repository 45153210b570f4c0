/*
 * Presents one guided step at a time from a GuidedMethodModelWrapper as a WPF window and keeps the
 * view in step with the wrapper's property changes. Initialize makes the wrapper the DataContext
 * and subscribes to it. Each change is looked up in a name-to-delegate map: StepContent rebuilds
 * the overlay controls on canvas1 and picks one of three chart setups, StepInformation updates the
 * title, the close button and the HTML text, and IsGuideRunning closes the window. Chart handlers
 * attached during setup receive readings from the step's handler events and append one point per
 * reading to a series. Routed command handlers activate or deactivate IOs, open a modal monitoring
 * ChartWindow, or activate specific services. Window_Closed cancels a running guide, stops
 * recording, deactivates IOs and detaches the chart handlers, while ViewClosing separately drops
 * the broker, wrapper and save button subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using Ixrano.Sdp.ECU;
using Ixrano.Sdp.GuidedMethod.User;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFramework.UI;
using System.Windows.Controls.SDP3Extensions;
using System.Windows.SDP3Extensions;
using System.Windows.Input;
using System.Text;
using System.Windows.Media.Imaging;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.Measurement;
using System.Collections.ObjectModel;
using Ixrano.Sdp.ECU.UI;

namespace Ixrano.Sdp.GuidedMethod.UI
{
	/// <summary>
	/// Interaction logic for GuidedMethodDialog.xaml
	/// </summary>
	public partial class GuidedMethodDialog : Window, IView
	{
		/// <summary>
		/// Tag value put on toggle buttons built for dynamic picture items; ActivateIOExecuted
		/// compares a button's Tag with it to send activation to DynPicture rather than to
		/// IOReadActivateHandler.
		/// </summary>
		private const string DYNAMIC_PICTURE = "DynamicPicture";

		/// <summary>
		/// Signature of the parameterless view updates stored in _delegates, one per wrapper
		/// property name.
		/// </summary>
		private delegate void PropertyChangedDelegate();

		/// <summary>
		/// Signature used to marshal UpdateChart onto the UI dispatcher when ActivatableUpdated is
		/// raised on another thread.
		/// </summary>
		private delegate void UpdateChartDelegate(IContinuousMeasurement measurement, ChartSerie serie);

		/// <summary>
		/// The wrapped model
		/// </summary>
		private GuidedMethodModelWrapper _wrapper;

		/// <summary>
		/// IO Reader
		/// </summary>
		private IIOReader _reader;

		/// <summary>
		/// IO Service
		/// </summary>
		private IIOService _ioservice;

		/// <summary>
		/// The delegates for each Identifier to get/set data in the View.
		/// </summary>
		private Dictionary<string, PropertyChangedDelegate> _delegates = new Dictionary<string, PropertyChangedDelegate>();

		/// <summary>
		/// Chart window to support a feature in GuidedMethod where the operator can display actual monitored values while carrying out a step.
		/// </summary>
		private ChartWindow _chartWindow;

		/// <summary>
		/// The current step
		/// </summary>
		private string _stepName = "";

		/// <summary>
		/// Allowed keys specific for controls in guidedmethod dialog.
		/// </summary>
		private List<Key> _allowedAbortKeys = new List<Key> { Key.Space };

		/// <summary>
		/// Initializes a new instance of the <see cref="GuidedMethodDialog"/> class.
		/// </summary>
		public GuidedMethodDialog()
		{
			// Builds the XAML tree, so canvas1, _chartView, _mainGrid and the other named elements
			// used by the handlers exist from here on.
			InitializeComponent();

			// Any change of IsGuideRunning closes the window whatever its new value is, and
			// closing runs Window_Closed; property names with no entry in this map are ignored.
			this._delegates["IsGuideRunning"] = this.Close;
			this._delegates["StepContent"] = new PropertyChangedDelegate(this.OnStepContentChanged);
			this._delegates["StepInformation"] = new PropertyChangedDelegate(this.OnStepInformationChanged);
		}

		/// <summary>
		/// Initializes the view.
		/// </summary>
		/// <param name="wrapper">Wrapper with references to Ecu, models and functions.</param>
		public void Initialize(IModelWrapper wrapper)
		{
			// Lets an external trigger raised through the event broker stop and save a record
			// session; ViewClosing removes it again with an equal delegate, which matches because
			// delegates compare by target and method.
			Ixrano.Sdp.EventBroker.EventManager.Event<EventArgs>("GuidedMethod.SaveRecordedData").Activated += new EventHandler<EventArgs>(SaveRecordedData_Activated);
			
			// Any other IModelWrapper type gives null here and is rejected with an
			// ArgumentException.
			this._wrapper = wrapper as GuidedMethodModelWrapper;

			if (this._wrapper == null)
			{
				throw new ArgumentException("Wrapper is not of correct type");
			}

			// XAML bindings resolve against the wrapper from here on.
			this.DataContext = this._wrapper;
			// From here on every wrapper property change passes through _wrapper_PropertyChanged,
			// on whichever thread the wrapper raises it.
			this._wrapper.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this._wrapper_PropertyChanged);

			// The save button starts hidden; only TrySetupReadResultCharting makes it visible, and
			// a click reaches SaveChartButton_Click.
			this._chartView.SaveButtonVisibility = Visibility.Collapsed;
			this._chartView.RegisterSaveButtonClickedEventHandler(this.SaveChartButton_Click);
		}

		/// <summary>
		/// Each time a property is changed in the wrapper, we call the delegate to update the View (if it has been changed).
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event Arguments. Holds the Name of the property changed.</param>
		private void _wrapper_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			
			// Only names registered in the constructor trigger a view update; every other property
			// change is dropped here.
			if (this._delegates.ContainsKey(e.PropertyName))
			{
				this._delegates[e.PropertyName]();
			}
		}

		/// <summary>
		/// Builds one overlay control per dynamic picture item. Activatable IOs get a hover panel
		/// with a value box, a "set" toggle and a slider or combo box. Ixrano state IOs get an
		/// image. Everything else gets a read-only value box. Each control is paired with a name
		/// label on canvas1.
		/// </summary>
		private void addDynamicPictureItems()
		{ 
			// With no step content or no dynamic picture nothing is added, so canvas1 stays empty
			// after the Clear in OnStepContentChanged.
			if (this._wrapper.StepContent != null && this._wrapper.StepContent.DynPicture != null)
			{
				// Each item adds two children to canvas1, the value element and its name label.
				foreach (DynamicPictureItem dynamicItem in this._wrapper.StepContent.DynPicture.Items)
				{
					TextBlock labelTextBlock = new TextBlock();
					FrameworkElement newElement;

					if (dynamicItem.IOService.IsActivatable)
					{
						newElement = new StackPanel();
						StackPanel newElementStackPanel = newElement as StackPanel;
						if (newElementStackPanel != null)
						{
							// Hovering shows the toggle, the slider or combo box and the slider
							// value text; leaving hides them again, except a checked toggle.
							newElementStackPanel.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Panel_MouseEnter);
							newElementStackPanel.MouseLeave += new System.Windows.Input.MouseEventHandler(this.Panel_MouseLeave);
							System.Windows.Controls.TextBox valueTextBox = new TextBox();
							valueTextBox.IsReadOnly = true;

							System.Windows.Controls.Primitives.ToggleButton activateToggleButton = new System.Windows.Controls.Primitives.ToggleButton();
							// Marks this toggle so ActivateIOExecuted routes it to
							// DynPicture.Activate and DynPicture.Deactivate.
							activateToggleButton.Tag = DYNAMIC_PICTURE;

							// Continuous IOs get a slider spanning the IO's MinValue to MaxValue;
							// all other activatable IOs get a combo box of preset values.
							if (dynamicItem.IOService.IsContinuous)
							{
								TextBlock sliderValueTextBlock = new TextBlock();
								
								System.Windows.Controls.Slider presetSlider = new System.Windows.Controls.Slider();
								presetSlider.Maximum = dynamicItem.IOService.MaxValue;
								presetSlider.Minimum = dynamicItem.IOService.MinValue;

								// Scans every activator for activatables whose IO name equals this
								// item's IO name; if several match, the bindings of the last match
								// win, and if none match the toggle has no command and the slider
								// stays unbound.
								foreach (var activator in this._wrapper.StepContent.DynPicture.Activators.Values)
								{
									foreach (var activatableItem in activator.Activatables)
									{

										if (activatableItem.IOService.IO.Name == dynamicItem.IOService.IO.Name)
										{
											// The matched activatable becomes the command
											// parameter so the command handler knows which IO to
											// switch.
											activateToggleButton.Command = GuidedMethodCommands.ActivateIO;
											activateToggleButton.CommandParameter = activatableItem;
											// The toggle's checked state follows IsActivated in
											// both directions.
											Binding checkedBinding = new Binding();
											checkedBinding.Source = activatableItem;
											checkedBinding.Path = new PropertyPath("IsActivated");
											checkedBinding.Mode = BindingMode.TwoWay;
											activateToggleButton.SetBinding(ToggleButton.IsCheckedProperty, checkedBinding);

											// Shows the slider's current value formatted by
											// numOfDecimalsConverter with the IO's DecimalPlaces
											// as parameter.
											Binding sliderValueTextBlockBinding = new Binding();
											sliderValueTextBlockBinding.Source = presetSlider;
											sliderValueTextBlockBinding.Path = new PropertyPath(System.Windows.Controls.Primitives.RangeBase.ValueProperty);
											sliderValueTextBlockBinding.Mode = BindingMode.OneWay;
											sliderValueTextBlockBinding.ConverterParameter = dynamicItem.IOService.DecimalPlaces;
											sliderValueTextBlockBinding.Converter = new numOfDecimalsConverter();
											sliderValueTextBlock.SetBinding(TextBlock.TextProperty, sliderValueTextBlockBinding);

											// Inverted, so the slider is disabled while the IO is
											// activated and the preset cannot move during an
											// activation.
											Binding enableDisableSliderBinding = new Binding();
											enableDisableSliderBinding.Source = activatableItem;
											enableDisableSliderBinding.Path = new PropertyPath("IsActivated");
											enableDisableSliderBinding.Mode = BindingMode.TwoWay;
											enableDisableSliderBinding.Converter = new InvertBooleanConverter();
											presetSlider.SetBinding(System.Windows.Controls.Slider.IsEnabledProperty, enableDisableSliderBinding);

											// OneWayToSource writes ActivationValue on every
											// slider move, while a change of ActivationValue never
											// moves the slider.
											Binding sliderBinding = new Binding();
											sliderBinding.Source = activatableItem;
											sliderBinding.Path = new PropertyPath("ActivationValue");
											sliderBinding.Mode = BindingMode.OneWayToSource;
											sliderBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
											sliderBinding.ConverterParameter = dynamicItem.IOService.DecimalPlaces;
											sliderBinding.Converter = new numOfDecimalsConverter();
											presetSlider.SetBinding(System.Windows.Controls.Slider.ValueProperty, sliderBinding);
										}
									}
								}

								// Child order is value box, toggle, value text, slider;
								// setAppearance and setValueBinding find children by type, not by
								// position.
								newElementStackPanel.Children.Add(valueTextBox);
								newElementStackPanel.Children.Add(activateToggleButton);
								newElementStackPanel.Children.Add(sliderValueTextBlock);
								newElementStackPanel.Children.Add(presetSlider);
							}
							else
							{
								
								// Discrete and state IOs choose a preset from a combo box instead
								// of a slider.
								ComboBox presetComboBox = new ComboBox();
								foreach (var activator in this._wrapper.StepContent.DynPicture.Activators.Values)
								{
									foreach (var v in activator.Activatables)
									{
										if (v.IOService.IO.Name == dynamicItem.IOService.IO.Name)
										{
											activateToggleButton.Command = GuidedMethodCommands.ActivateIO;
											activateToggleButton.CommandParameter = v;
											Binding checkedBinding = new Binding();
											checkedBinding.Source = v;
											checkedBinding.Path = new PropertyPath("IsActivated");
											checkedBinding.Mode = BindingMode.TwoWay;
											activateToggleButton.SetBinding(ToggleButton.IsCheckedProperty, checkedBinding);

											// Items come from the matched activatable's IOService,
											// so the list reflects that service rather than the
											// dynamic item's own service.
											Binding availableValuesBinding = new Binding();
											availableValuesBinding.Source = v.IOService;
											// Discrete IOs offer their discrete values. Other IOs
											// offer the Ixrano state activation values.
											if(dynamicItem.IOService.IsDiscrete)
												availableValuesBinding.Path = new PropertyPath("DiscreteValues");
											else
												availableValuesBinding.Path = new PropertyPath("IxranoStateActivationValues");
											availableValuesBinding.Mode = BindingMode.OneWay;
											presetComboBox.SetBinding(ComboBox.ItemsSourceProperty, availableValuesBinding);
											// Entries show NamePresentation, and with
											// SelectedValuePath set to ScommID the chosen entry's
											// ScommID is what goes to ActivationValue.
											presetComboBox.DisplayMemberPath = "NamePresentation";

											Binding enableDisablePresetComboBoxBinding = new Binding();
											enableDisablePresetComboBoxBinding.Source = v;
											enableDisablePresetComboBoxBinding.Path = new PropertyPath("IsActivated");
											enableDisablePresetComboBoxBinding.Mode = BindingMode.TwoWay;
											enableDisablePresetComboBoxBinding.Converter = new InvertBooleanConverter();
											presetComboBox.SetBinding(ComboBox.IsEnabledProperty, enableDisablePresetComboBoxBinding);

											Binding activationValueBinding = new Binding();
											activationValueBinding.Source = v;
											activationValueBinding.Path = new PropertyPath("ActivationValue");
											activationValueBinding.Mode = BindingMode.TwoWay;
											presetComboBox.SetBinding(Selector.SelectedValueProperty, activationValueBinding);
											presetComboBox.SelectedValuePath = "ScommID";
										}
									}
								}
								// Child order is value box, toggle, combo box, with no value text
								// block in this shape.
								newElementStackPanel.Children.Add(valueTextBox);
								newElementStackPanel.Children.Add(activateToggleButton);
								newElementStackPanel.Children.Add(presetComboBox);
							}
						}
					}
					else if (dynamicItem.IOService.IsIxranoState)
					{
						// The image gets its source from the item's converted measurement in
						// setValueBinding.
						Image image = new Image();
						newElement = new Border();
						if (newElement is Border)
						{
							Border border = (Border)newElement;
							border.Child = image;
						}
					}
					else
					{
						// Read-only because this shape only displays the measured value.
						newElement = new TextBox();
						((TextBox)newElement).IsReadOnly = true;
					}
					// Styling, positioning and value binding come first; the label is added after
					// the element, so on the canvas it is drawn above it.
					this.setAppearance(newElement, labelTextBlock, dynamicItem);
					this.pinToRelativeImagePosition(newElement, labelTextBlock, dynamicItem);
					this.setValueBinding(newElement, labelTextBlock, dynamicItem);
					this.canvas1.Children.Add(newElement);
					this.canvas1.Children.Add(labelTextBlock);

				}
			}
		}

		/// <summary>
		/// Hides the hover controls of one activatable panel. The slider value TextBlock is hidden
		/// too, while the value TextBox matches none of these casts and stays visible.
		/// </summary>
		private void Panel_MouseLeave(object sender, MouseEventArgs e)
		{
			StackPanel sp = sender as StackPanel;
			if (sp != null)
			{
				foreach (var item in sp.Children)
				{
					TextBlock labelTextBlock = item as TextBlock;
					if (labelTextBlock != null)
					{
						labelTextBlock.Visibility = Visibility.Hidden;
					}

					System.Windows.Controls.Primitives.ToggleButton activateToggleButton = item as System.Windows.Controls.Primitives.ToggleButton;
					if (activateToggleButton != null)
					{
						// A checked toggle stays visible so an activated IO remains marked; a null
						// IsChecked counts as unchecked.
						if (activateToggleButton.IsChecked.HasValue && activateToggleButton.IsChecked.Value)
							activateToggleButton.Visibility = Visibility.Visible;
						else
							activateToggleButton.Visibility = Visibility.Hidden;
					}

					System.Windows.Controls.Slider presetSlider = item as System.Windows.Controls.Slider;
					if (presetSlider != null)
					{
						presetSlider.Visibility = Visibility.Hidden;
					}

					ComboBox presetComboBox = item as ComboBox;
					if (presetComboBox != null)
					{
						presetComboBox.Visibility = Visibility.Hidden;
					}
				}
			}
		}

		/// <summary>
		/// Shows all hover controls of the panel, the reverse of Panel_MouseLeave.
		/// </summary>
		private void Panel_MouseEnter(object sender, MouseEventArgs e)
		{
			StackPanel sp = sender as StackPanel;
			if (sp != null)
			{
				foreach (var item in sp.Children)
				{
					TextBlock labelTextBlock = item as TextBlock;
					if (labelTextBlock != null)
					{
						labelTextBlock.Visibility = Visibility.Visible;
					}

					System.Windows.Controls.Primitives.ToggleButton activateToggleButton = item as System.Windows.Controls.Primitives.ToggleButton;
					if (activateToggleButton != null)
					{
						activateToggleButton.Visibility = Visibility.Visible;
					}

					System.Windows.Controls.Slider presetSlider = item as System.Windows.Controls.Slider;
					if (presetSlider != null)
					{
						presetSlider.Visibility = Visibility.Visible;
					}

					ComboBox presetComboBox = item as ComboBox;
					if (presetComboBox != null)
					{
						presetComboBox.Visibility = Visibility.Visible;
					}
				}
			}
		}

		/// <summary>
		/// Styles an overlay element according to its runtime type and styles its label. Value
		/// boxes, borders, panels and labels are all capped at 60 pixels wide, so overlays stay
		/// compact on the picture.
		/// </summary>
		private void setAppearance(FrameworkElement element, TextBlock label, DynamicPictureItem item)
		{
			System.Windows.Controls.TextBox textBox = null;
			Border border = null;
			StackPanel sp = null;
			sp = element as StackPanel;
			if (sp != null)
			{
				// An alpha of 10 out of 255 keeps the panel nearly invisible while its non-null
				// background still makes the whole panel hit-testable, so MouseEnter and
				// MouseLeave fire over all of it.
				sp.Background = new SolidColorBrush(Color.FromArgb(10, 200, 200, 200));
				sp.MaxWidth = 60;
				foreach (var item1 in sp.Children)
				{
					if (item1 is System.Windows.Controls.TextBox)
					{
						textBox = (System.Windows.Controls.TextBox)item1;
						textBox.BorderThickness = new Thickness(1.5, 1.5, 2.5, 2.5);
						textBox.BorderBrush = Brushes.Black;
						ImageBrush i = new ImageBrush();
						BitmapImage bi = new BitmapImage();
						bi.BeginInit();
						// Loads the background image from the GuidedMethodUI assembly resources;
						// UriSource has to be set between BeginInit and EndInit.
						System.Uri pack = new Uri("Pack://application:,,,/GuidedMethodUI;component/Resources/activatorBackground.png", UriKind.RelativeOrAbsolute);
						bi.UriSource = pack;
						bi.EndInit();
						i.ImageSource = bi;
						textBox.Background = i;
					}
					// The only TextBlock in a panel is the slider value text; it starts hidden and
					// appears on hover.
					if (item1 is TextBlock)
					{
						TextBlock textBlock = (TextBlock)item1;
						textBlock.Visibility = Visibility.Hidden;
						textBlock.Background = new SolidColorBrush(Color.FromRgb(255, 240, 173));
						textBlock.Opacity = 0.7;
					}
					// The toggle is labelled "set" and hidden until the pointer enters the panel.
					if (item1 is System.Windows.Controls.Primitives.ToggleButton)
					{
						System.Windows.Controls.Primitives.ToggleButton toggleControl = (System.Windows.Controls.Primitives.ToggleButton)item1;
						toggleControl.Margin = new Thickness(1, 1, 1, 1);
						toggleControl.Content = "set";
						toggleControl.Visibility = Visibility.Hidden;
					}
					// Slider and combo box start hidden and appear on hover.
					if (item1 is System.Windows.Controls.Slider)
					{
						System.Windows.Controls.Slider slider = (System.Windows.Controls.Slider)item1;
						slider.Visibility = Visibility.Hidden;

					}
					if (item1 is ComboBox)
					{
						ComboBox combo = (ComboBox)item1;
						combo.Visibility = Visibility.Hidden;

					}
				}
			}
			else if (element is System.Windows.Controls.TextBox)
			{
				// A standalone value box gets a light border and the same pale yellow background
				// as state borders.
				textBox = (System.Windows.Controls.TextBox)element;
				textBox.BorderThickness = new Thickness(1, 1, 2, 2);
				textBox.BorderBrush = new SolidColorBrush(Colors.LightGray);
				textBox.Background = new SolidColorBrush(Color.FromRgb(255, 240, 173));
			}
			else if (element is Border)
			{
				// State images sit in a fixed 60 pixel wide, at most 25 pixel high rounded border.
				border = (Border)element;
				border.BorderThickness = new Thickness(1, 1, 2, 2);
				border.MinWidth = 60;
				border.MaxWidth = 60;
				border.MaxHeight = 25;
				border.Padding = new Thickness(3);
				CornerRadius rounded = new CornerRadius(4);
				border.CornerRadius = rounded;
				SolidColorBrush background = new SolidColorBrush();
				background.Color = Color.FromRgb(255, 240, 173);
				border.BorderBrush = new SolidColorBrush(Colors.DarkGray);
				border.Background = background;
			}
			// Applies to both the panel's value box and a standalone value box.
			if (textBox != null)
			{
				textBox.MinWidth = 60;
				textBox.MaxWidth = 60;
				textBox.Opacity = 0.99;
			}

			// Labels are trimmed with an ellipsis at 60 pixels; the tooltip keeps a long name
			// readable in full and is only added for non-empty names.
			if (label != null)
			{
				label.MaxWidth = 60;
				label.TextTrimming = TextTrimming.CharacterEllipsis;
				SolidColorBrush background = new SolidColorBrush();
				background.Color = Color.FromRgb(240, 240, 240);
				label.Background = background;
				label.Opacity = 0.8;
				label.Padding = new Thickness(1);
				if (item.NamePresentation.Length > 0)
				{
					ToolTip tooltip = new ToolTip();
					tooltip.Content = item.NamePresentation;
					label.ToolTip = tooltip;
				}
			}
		}

		/// <summary>
		/// Binds Canvas.Left and Canvas.Top of the element and its label to the canvas Width and
		/// Height through converters that take the item's X and Y coordinates as parameter. Because
		/// _dynamicPicture_SizeChanged sets those sizes, overlays follow the picture whenever it is
		/// resized.
		/// </summary>
		private void pinToRelativeImagePosition(FrameworkElement element, TextBlock label, DynamicPictureItem item)
		{
			Binding widthBinding = new Binding();
			widthBinding.Source = this.canvas1;
			widthBinding.Path = new PropertyPath("Width");
			widthBinding.Mode = BindingMode.OneWay;
			widthBinding.Converter = new DynamicItemBindingConverter();
			widthBinding.ConverterParameter = item.XCoordinate;

			Binding heigthBinding = new Binding();
			heigthBinding.Source = this.canvas1;
			heigthBinding.Path = new PropertyPath("Height");
			heigthBinding.Mode = BindingMode.OneWay;
			heigthBinding.Converter = new DynamicItemBindingConverter();
			heigthBinding.ConverterParameter = item.YCoordinate;



			// The three type checks cover every element shape addDynamicPictureItems creates, and
			// each gets the same two bindings.
			if (element is System.Windows.Controls.TextBox)
			{
				System.Windows.Controls.TextBox textBox = (System.Windows.Controls.TextBox)element;
				textBox.SetBinding(Canvas.LeftProperty, widthBinding);
				textBox.SetBinding(Canvas.TopProperty, heigthBinding);
			}
			else if (element is Border)
			{
				Border border = (Border)element;
				border.SetBinding(Canvas.LeftProperty, widthBinding);
				border.SetBinding(Canvas.TopProperty, heigthBinding);
			}
			else if (element is StackPanel)
			{
				StackPanel sp = (StackPanel)element;
				sp.SetBinding(Canvas.LeftProperty, widthBinding);
				sp.SetBinding(Canvas.TopProperty, heigthBinding);
			}
			// The label shares the element's horizontal position.
			Binding labelWidthBinding = new Binding();
			labelWidthBinding.Source = this.canvas1;
			labelWidthBinding.Path = new PropertyPath("Width");
			labelWidthBinding.Mode = BindingMode.OneWay;
			labelWidthBinding.Converter = new DynamicItemBindingConverter();
			labelWidthBinding.ConverterParameter = item.XCoordinate;
			label.SetBinding(Canvas.LeftProperty, labelWidthBinding);

			// Vertical position comes from DynamicLabelBindingConverter, so the label's offset
			// from the element is whatever that converter yields for the same Y coordinate.
			Binding labelHeightBinding = new Binding();
			labelHeightBinding.Source = this.canvas1;
			labelHeightBinding.Path = new PropertyPath("Height");
			labelHeightBinding.Mode = BindingMode.OneWay;
			labelHeightBinding.Converter = new DynamicLabelBindingConverter();
			labelHeightBinding.ConverterParameter = item.YCoordinate;

			label.SetBinding(Canvas.TopProperty, labelHeightBinding);
		}

		/// <summary>
		/// Binds the display of the item's Measurement: value text boxes, inside a panel or
		/// standalone, show it through DynamicItemValueBindingConverter with the IO's
		/// DecimalPlaces, and state borders get it as their image source.
		/// </summary>
		private void setValueBinding(FrameworkElement element, TextBlock label, DynamicPictureItem item)
		{
			System.Windows.Controls.TextBox textBox = null;
			Border border = null;
			StackPanel sp = null;

			sp = element as StackPanel;
			if (sp != null)
			{
				// If a panel held several TextBoxes the last would win; addDynamicPictureItems
				// adds only one.
				foreach (var item1 in sp.Children)
				{
					if (item1 is System.Windows.Controls.TextBox)
						textBox = (System.Windows.Controls.TextBox)item1;
				}
			}
			if (element is System.Windows.Controls.TextBox)
				textBox = (System.Windows.Controls.TextBox)element;
			if (textBox != null)
			{
				Binding valueBinding = new Binding();
				valueBinding.Source = item;
				valueBinding.Path = new PropertyPath("Measurement");
				valueBinding.Converter = new DynamicItemValueBindingConverter();
				valueBinding.Mode = BindingMode.OneWay;
				valueBinding.ConverterParameter = item.IOService.DecimalPlaces;
				textBox.SetBinding(System.Windows.Controls.TextBox.TextProperty, valueBinding);
			}
			if (element is Border)
			{
				border = (Border)element;
				// Unlike the text bindings, this one passes no ConverterParameter to the
				// converter.
				Binding imageBinding = new Binding();
				imageBinding.Source = item;
				imageBinding.Path = new PropertyPath("Measurement");
				imageBinding.Converter = new DynamicItemValueBindingConverter();
				imageBinding.Mode = BindingMode.OneWay;

				// For Ixrano state items, the converted measurement becomes the image source.
				if (border.Child is Image)
				{
					Image i = (Image)border.Child;
					i.SetBinding(Image.SourceProperty, imageBinding);
				}
			}
			// The label text is assigned once rather than bound, so later changes to
			// NamePresentation do not show.
			label.Text = item.NamePresentation;
		}

		/// <summary>
		/// Called by the dialog upon user exit.
		/// </summary>
		public void ViewClosing()
		{
			// Undoes Initialize; handlers attached to the step's handler objects by the chart
			// setups are detached in Window_Closed instead.
			Ixrano.Sdp.EventBroker.EventManager.Event<EventArgs>("GuidedMethod.SaveRecordedData").Activated -= new EventHandler<EventArgs>(SaveRecordedData_Activated);
			this._wrapper.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this._wrapper_PropertyChanged);
			this._chartView.UnRegisterSaveButtonClickedEventHandler(this.SaveChartButton_Click);
		}

		/// <summary>
		/// Should not be used for this view.
		/// </summary>
		public void ModelLoaded()
		{
		}

		/// <summary>
		/// Called when the wrapper property StepContent has been changed.
		/// </summary>
		private void OnStepContentChanged()
		{
			// Replaces the dynamic picture overlay controls on canvas1 with those of the new step.
			this.canvas1.Children.Clear();
			// Rebuilds the overlay for the new step after the Clear above.
			this.addDynamicPictureItems();
			// Each new step starts scrolled to the top.
			_mainScrollViewer.ScrollToTop();
			
			// Empty step: row 0 collapses to zero pixels and the top border hides, leaving row 2
			// at whatever height it had. A dynamic picture gives a 0.8 to 0.2 star split, any
			// other content 0.7 to 0.3.
			if ((this._wrapper.StepContent == null) || (this._wrapper.StepContent.IsEmpty))
			{
				this._mainGrid.RowDefinitions[0].Height = new GridLength(0, GridUnitType.Pixel);
				_topBorder.Visibility = Visibility.Collapsed;
			}
			else if (!this._wrapper.StepContent.DynPicture.IsEmpty)
			{
				_topBorder.Visibility = Visibility.Visible;
				this._mainGrid.RowDefinitions[0].Height = new GridLength(0.8, GridUnitType.Star);
				this._mainGrid.RowDefinitions[2].Height = new GridLength(0.2, GridUnitType.Star);
			}
			else
			{
				_topBorder.Visibility = Visibility.Visible;
				this._mainGrid.RowDefinitions[0].Height = new GridLength(0.7, GridUnitType.Star);
				this._mainGrid.RowDefinitions[2].Height = new GridLength(0.3, GridUnitType.Star);
			}

			// The read progress shows while the step reads one.
			this._readProgressPanel.Visibility = (this._wrapper.StepContent != null && this._wrapper.StepContent.ReadProgressHandler != null)
				? Visibility.Visible : Visibility.Collapsed;

			// The chart is hidden and zero height unless one of the setups below succeeds and
			// shows it at 350 pixels.
			this._chartBorder.Visibility = Visibility.Hidden;
			this._chartView.Height = 0;
			this._chartView.SaveButtonVisibility = Visibility.Collapsed;

			// The first setup that succeeds wins, in the order IO read/activate, read result,
			// record session. Handlers it attaches stay on that step's handler objects until
			// PrepareToLeaveStep, SaveRecordSessionChartResult or Window_Closed detach them.
			bool foundRecordingType = TrySetupIOReadActivateCharting();

			if (!foundRecordingType)
				foundRecordingType = TrySetupReadResultCharting();

			if (!foundRecordingType)
				foundRecordingType = TrySetupRecordSessionCharting();
			
		}

		/// <summary>
		/// Called when the wrapper property StepInformation has changed. Updates the title.
		/// </summary>
		private void OnStepInformationChanged()
		{
			// A null StepInformation leaves the title, close button and text unchanged.
			if (this._wrapper.StepInformation != null)
			{
				// The close button is enabled only for steps that can be aborted or finished.
				if (this._wrapper.StepInformation.IsAbortable || this._wrapper.StepInformation.IsFinishable)
					WindowHelper.EnableClose(this);
				else
					WindowHelper.DisableClose(this);

				this.Title = this._wrapper.StepInformation.NamePresentation;
				CreateHtmlContent();
			}
		}

		/// <summary>
		/// Builds the step text from the HtmlEncoding resource followed by Purpose, Explanation and
		/// Procedure, each followed by "&lt;div/&gt;", then closes body and html, and loads it into
		/// _browser.
		/// </summary>
		private void CreateHtmlContent()
		{
			StringBuilder stringBuilder = new StringBuilder();
			StepInformation stepInformation = _wrapper.StepInformation;

			string htmlEncoding = UIResources.Get<string>("UserFunction", "HtmlEncoding");

			stringBuilder.Append(htmlEncoding);

			stringBuilder.Append(string.Format("{0}<div/>", stepInformation.Purpose));
			stringBuilder.Append(string.Format("{0}<div/>", stepInformation.Explanation));
			stringBuilder.Append(string.Format("{0}<div/>", stepInformation.Procedure));

			stringBuilder.Append("</body></html>");

			// Load HTML only once
			if (string.IsNullOrEmpty(_stepName) || _stepName != stepInformation.ID)
			{
				ControlExtensions.TryParseHTML(_browser, stringBuilder.ToString(), false);
			}

			if (stepInformation.IsAutomatic && _stepName != stepInformation.ID)
			{
				_stepName = stepInformation.ID;
			}
		}

		/// <summary>
		/// Called upon clicking on the Cancel button.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void OnCancelButtonClick(object sender, RoutedEventArgs e)
		{
			// The wrapper is told first, then Close runs Window_Closed, which calls CancelGuide
			// again only if IsGuideRunning is still true.
			this._wrapper.CancelGuide();
			this.Close();
		}

		/// <summary>
		/// Called upon clicking on the Back button.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void OnPrevButtonClick(object sender, RoutedEventArgs e)
		{
			// Going back stops any recording and detaches the record session handlers before the
			// wrapper changes step; Next moves on without this.
			PrepareToLeaveStep();
			this._wrapper.GoToPreviousStep();
		}

		/// <summary>
		/// Called upon clicking on the Next button.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void OnNextButtonClick(object sender, RoutedEventArgs e)
		{
			this._wrapper.GoToNextStep();
		}

		/// <summary>
		/// Called upon clicking on the Exit button.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void OnExitButtonClick(object sender, RoutedEventArgs e)
		{
			// Exit ends the guide through the wrapper, then closing runs the same cleanup as
			// cancel.
			this._wrapper.ExitGuide();
			this.Close();
		}

		/// <summary>
		/// Event handler for when the combination lock shows lock message. Updates the wrapper with the content of the combination lock lock message.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event.</param>
		private void CombinationLockTextChanged(object sender, RoutedPropertyChangedEventArgs<string> e)
		{
			// The lock's DataContext is expected to be a UserInput, whose Value then takes the
			// lock's new text.
			CombinationLock combinationLock = sender as CombinationLock;
			UserInput userInput = (combinationLock as FrameworkElement).DataContext as UserInput;
			userInput.Value = e.NewValue;
		}

		/// <summary>
		/// Set up charting of IO monitoring.
		/// </summary>
		/// <returns>True if this has been set up, false otherwise.</returns>
		private bool TrySetupIOReadActivateCharting()
		{
			
			// Charts only activatables whose SpecificPresenter is "Chart"; with a handler but no
			// such activatables it returns false so the next setup is tried.
			if (this._wrapper.StepContent != null && this._wrapper.StepContent.IOReadActivateHandler != null)
			{
				List<IIOService> chartingIOs = new List<IIOService>();
				foreach (var readerActivator in this._wrapper.StepContent.IOReadActivateHandler.ReaderActivators)
				{
					foreach (var activatable in readerActivator.Value.Activatables)
					{
						if (activatable.IOService.SpecificPresenter == "Chart")
						{
							chartingIOs.Add(activatable.IOService);
						}
					}
				}

				if (chartingIOs.Count() == 0)
				{
					return false;
				}

				this._chartBorder.Visibility = Visibility.Visible;
				this._chartView.Height = 350;

				// Enable charting of IO readings
				if (this._chartView.ChartData != null && this._chartView.ChartData.Count > 0)
				{
					this._chartView.ReleaseChartData();
				}

				this._chartView.ChartData = new ChartData();
				this._chartView.Type = ChartViewer.ChartType.Lines;
				this._chartView.GridThickness = 1;
				this._chartView.GridLineStyle = new DoubleCollection() { 10, 5 };
				this._chartView.ShowGrid = true;
				this._chartView.XResolution = 1;
				this._chartView.XMinValue = 1;
				this._chartView.XMaxValue = 0;
				this._chartView.YAxisTitleRotation = 270;
				this._chartView.XGridSize = 1;
				this._chartView.YAxisLinesVisible = true;
				this._chartView.XAxisLinesVisible = false;
				this._chartView.BorderBrush = Brushes.Black;
                this._chartView.RightMargin = new GridLength(20, GridUnitType.Star);

				// The Y range is the union of all charted IOs' ranges, and the Y resolution is the
				// finest of their resolutions.
				double minValue = Double.MaxValue;
				double maxValue = Double.MinValue;
				double chartResolution = Double.MaxValue;
				foreach (var chartIO in chartingIOs)
				{
                    minValue = Math.Min(minValue, chartIO.MinValue);
					maxValue = Math.Max(maxValue, chartIO.MaxValue);
					chartResolution = Math.Min(chartResolution, chartIO.Resolution);

					ChartSerie serie = new ChartSerie();
					serie.SerieId = chartIO.Name;
					serie.Type = ChartViewer.ChartType.Lines;
					serie.Values = new ObservableCollection<List<double>>();
                    serie.SerieLegendText = chartIO.IO.NamePresentation;
					// Each assignment to Data adds one empty series keyed by the IO service Name,
					// which ActivatableUpdated later looks up.
					this._chartView.ChartData.Data = serie; // Get a serie created for the charting. Add the test value to it later when getting read from the service.
					this._chartView.YAxisTitleText = string.Empty;
				}

				// If either bound is under 1 in magnitude, the raw bounds are used: min -0.5, max
				// 0.5 gives YMin -0.5 + (-0.01) = -0.51 and YGridSize 1.0 / 10 = 0.1. Otherwise
				// min 10, max 95 gives YMax 95, YMin floor(10 - 0.2) = 9 and YGridSize (95 - 10) /
				// 10 = 8.5.
				if (Math.Abs(maxValue) < 1 || Math.Abs(minValue) < 1)
				{
					this._chartView.YResolution = chartResolution;
					this._chartView.YMinValue = minValue + (minValue * 0.02);
					this._chartView.YMaxValue = maxValue;
					this._chartView.YGridSize = (maxValue - minValue) / 10;
				}
				else
				{
					this._chartView.YMaxValue = Math.Ceiling(maxValue);
					this._chartView.YMinValue = Math.Floor(minValue - Math.Abs(minValue * 0.02));
					this._chartView.YGridSize = (this._chartView.YMaxValue - Math.Floor(minValue)) / 10;
				}

				// From here each reading of an activatable arrives in ActivatableUpdated.
				this._wrapper.StepContent.IOReadActivateHandler.ActivatableUpdated += new EventHandler<Ixrano.Sdp.ECU.ReadActivateEventArgs>(ActivatableUpdated);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Called upon reading/receiving measurement readings. Updates the chart with current value.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments. Namely the activatable and the currently measured value.</param>
		private void ActivatableUpdated(object sender, Ixrano.Sdp.ECU.ReadActivateEventArgs e)
		{
			// Readings from non-chart activatables, from IOs without a series and with
			// non-continuous measurements are ignored.
			if (e.Activatable.IOService.SpecificPresenter == "Chart")
			{
				ChartSerie serie = this._chartView.ChartData.GetChartSerie(e.Activatable.IOService.Name);

				if (serie != null && (e.Activatable.Measurement as IContinuousMeasurement) != null)
				{
					IContinuousMeasurement measurement = e.Activatable.Measurement as IContinuousMeasurement;
					// Invoke blocks the raising thread until the chart has been updated on the UI
					// thread.
					if (!System.Windows.Application.Current.Dispatcher.CheckAccess())
					{
						System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new UpdateChartDelegate(this.UpdateChart), measurement, serie);
					}
					else
					{
						this.UpdateChart(measurement, serie);
					}
				}
			}
		}

		/// <summary>
		/// Updates the chart.
		/// </summary>
		/// <param name="measurement">Measurement.</param>
		/// <param name="serie">Serie.</param>
		private void UpdateChart(IContinuousMeasurement measurement, ChartSerie serie)
		{
			// Setup blanks the title, so the first reading's unit becomes the Y axis title and
			// later readings keep it.
			if (string.IsNullOrEmpty(this._chartView.YAxisTitleText))
			{
				this._chartView.YAxisTitleText = measurement.Unit.NamePresentation;
			}
			// Each reading becomes one point holding a single value in the standard unit.
			List<double> values = new List<double>();
			values.Add(measurement.ValueInStandardUnit);
			serie.Values.Add(values);
		}

		/// <summary>
		/// Try set up charting of readresult by declaring what we want to monitor (a two dimensional array), and it will setup a a line/stacked diagram 
		/// depending on what has been configured in GuidedMethod WPF markup.
		/// </summary>
		/// <returns>True if its set up, otherwise False.</returns>
		private bool TrySetupReadResultCharting()
		{
			// A null handler is logged and returns false; an empty handler returns false without
			// logging.
			if (this._wrapper.StepContent != null && this._wrapper.StepContent.ReadResultHandler != null)
			{
				if (this._wrapper.StepContent.ReadResultHandler.IsEmpty)
				{
					return false;
				}

				this._chartBorder.Visibility = Visibility.Visible;
				this._chartView.Height = 350;

				// Enable charting of IO readings
				if (this._chartView.ChartData != null && this._chartView.ChartData.Count > 0)
				{
					this._chartView.ReleaseChartData();
				}

				this._chartView.ChartData = new ChartData();


				// "Stacked" gives stacked columns; any other diagram type gives lines.
				string diagramType = this._wrapper.StepContent.ReadResultHandler.DiagramType;
				if (diagramType == "Stacked")
				{
					this._chartView.Type = ChartViewer.ChartType.StackedColumns;
				}
				else
				{
                    this._chartView.Type = ChartViewer.ChartType.Lines;
				}

				this._chartView.GridThickness = 1;
				this._chartView.GridLineStyle = new DoubleCollection() { 10, 5 };
				this._chartView.GridColor = Brushes.LightGray;
				this._chartView.ShowGrid = true;
				this._chartView.YResolution = 0.1;
				this._chartView.XResolution = 1;
				this._chartView.XMinValue = 0;
				this._chartView.XMaxValue = 1;
				this._chartView.YAxisTitleRotation = 270;
				this._chartView.XAxisZeroLineColor = Brushes.Blue;
				this._chartView.YAxisLinesVisible = true;
				this._chartView.XAxisLinesVisible = false;
				this._chartView.Background = Brushes.Transparent;
				this._chartView.BorderBrush = Brushes.Black;
                this._chartView.RightMargin = new GridLength(20, GridUnitType.Star);

				// The only setup that shows the save button, labelled from the SaveChartButtonText
				// resource.
				this._chartView.SaveButtonVisibility = Visibility.Visible;
				string chartStringValue = UIResources.Get<string>("GuidedMethod", "SaveChartButtonText");
				this._chartView.SaveButtonContent = chartStringValue;
				// Finding out values on the x and y axis
				double minValue = double.MaxValue;
				double maxValue = double.MinValue;
				// Two data shapes: a ReadResults list gives one series per result keyed by its
				// NamePresentation; otherwise SortedReadResult gives one series per group, keyed
				// by the group key and labelled with the name at the same index.
				if (!this._wrapper.StepContent.ReadResultHandler.ReadResultsIsEmpty)
				{
					foreach (ReadResult r in this._wrapper.StepContent.ReadResultHandler.ReadResults)
					{
						minValue = Math.Min(minValue, r.ResultInfo.Output.Min);
						maxValue = Math.Max(maxValue, r.ResultInfo.Output.Max);
						ChartSerie serie = new ChartSerie();
						serie.SerieId = r.ResultInfo.NamePresentation;
						serie.Type = this._chartView.Type;
						serie.Values = new ObservableCollection<List<double>>();
						serie.SerieLegendText = r.ResultInfo.NamePresentation;
						this._chartView.ChartData.Data = serie;
					}
				}
				else if(!this._wrapper.StepContent.ReadResultHandler.SortedReadResultIsEmpty)
				{
					ReadResult sortedResult = this._wrapper.StepContent.ReadResultHandler.SortedReadResult;
					minValue = sortedResult.ResultInfo.LowestOutputMinValue;
					maxValue = sortedResult.ResultInfo.HighestOutputMaxValue;
					int groupCount = sortedResult.GroupByIndexList.Count;
					for (int i = 0; i < groupCount; ++i)
					{
						ChartSerie serie = new ChartSerie();
						// The group key as a string is the series ID that ReadResultUpdated uses
						// for lookup.
						serie.SerieId = sortedResult.GroupByIndexList.ElementAt(i).Key.ToString();
						serie.Type = this._chartView.Type;
						serie.Values = new ObservableCollection<List<double>>();
						serie.SerieLegendText = sortedResult.NamePresentationList.ElementAt(i).Value;
						this._chartView.ChartData.Data = serie;
					}
				}

				this._chartView.XGridSize = 1;
				// Example: min 2.5, max 7.2 gives YMax 8, YMin floor(2.5 - 0.05) = 2 and YGridSize
				// (8 - 2) / 10 = 0.6.
				this._chartView.YMaxValue = Math.Ceiling(maxValue);
				this._chartView.YMinValue = Math.Floor(minValue - Math.Abs(minValue * 0.02));
				this._chartView.YGridSize = (this._chartView.YMaxValue - Math.Floor(minValue)) / 10;


				// Later results arrive in ReadResultUpdated; a SaveDiagram request makes the chart
				// save itself as an image.
				this._wrapper.StepContent.ReadResultHandler.ReadResultUpdated += new EventHandler<ReadResultEventArgs>(this.ReadResultUpdated);

				// Save diagram to file functionality
				this._wrapper.StepContent.ReadResultHandler.SaveDiagram += new EventHandler<ReadResultEventArgs>(this.SaveReadResultDiagram);
				return true;
			}
			Log.WriteInfoLogEvent("ReadResultHandler == NULL");
			return false;
		}

		/// <summary>
		/// Part of GuidedMethod functionality that generates a GuidedMethod custom format diagram with newly added data that contains the graph result from the readresult chart.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments containing the diagram data to be saved.</param>
		private void SaveReadResultDiagram(object sender, ReadResultEventArgs e)
		{
			// Saves the current chart as PNG to the requested path and logs the outcome; any
			// exception is shown in a message box together with the SaveDiagramErrorText resource.
			try
			{
				Log.WriteInfoLogEvent("SaveReadResultDiagram(...)");
				if (this._chartView != null)
				{
					bool success = this._chartView.Save(e.DiagramFilePath, ImageFormat.Png);

					if (success)
					{
						Log.WriteInfoLogEvent("Save was successfull");
					}
					else
					{
						Log.WriteInfoLogEvent("Save failed");
					}
				}
			}
			catch (Exception ex)
			{
				string msg = UIResources.Get<string>("GuidedMethod", "SaveDiagramErrorText");
				ExtendedMessageBox msgb = new ExtendedMessageBox();
				msgb.Show(ex.Message, msg);
			}
		}

		/// <summary>
		/// Updates the readresults.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments, holding information about the updated result.</param>
		private void ReadResultUpdated(object sender, ReadResultEventArgs e)
		{
			// Follows the same branch order as the setup so each result reaches the series created
			// for its shape. Both branches overwrite the Y title on every result.
			if (e.Result != null)
			{
				if (!this._wrapper.StepContent.ReadResultHandler.ReadResultsIsEmpty)
				{
					ChartSerie serie = this._chartView.ChartData.GetChartSerie(e.Result.ResultInfo.NamePresentation);
					List<double> values = new List<double>();
					values.Add(e.Result.Value);
					serie.Values.Add(values);
					this._chartView.YAxisTitleText = e.Result.UnitNamePresentation;
				}
				else if (!this._wrapper.StepContent.ReadResultHandler.SortedReadResultIsEmpty)
				{
					// In the sorted shape the first group key picks the series, and the whole
					// MeasuredValues list is added as one point, as used by stacked columns.
					long Key = e.Result.GroupByIndexList.ElementAt(0).Key;
					ChartSerie serie = this._chartView.ChartData.GetChartSerie(Key.ToString());
					serie.Values.Add(e.Result.MeasuredValues);
					this._chartView.YAxisTitleText = e.Result.MeasuredUnits.First<string>();
				}
			}
		}

		/// <summary>
		/// Part of GuidedMethod functionality that enables charting of IO Recordning. Adds the IOServices in the recording session to the chart. Does not rely on IO monitoring.
		/// </summary>
		/// <returns>True if this is setup with the wrapper configuration, false otherwise.</returns>
		private bool TrySetupRecordSessionCharting()
		{
			// An empty step has no record session to chart.
			if (this._wrapper.StepContent == null || this._wrapper.StepContent.IsEmpty)
			{
				return false;
			}

			// Needs at least one IO service in the recording session, otherwise returns false and
			// the chart stays hidden.
			if (this._wrapper.StepContent.IORecordSessionHandler.IOServices.Count > 0)
			{
				this._chartBorder.Visibility = Visibility.Visible;
				this._chartView.Height = 350;

				// Enable charting of IO readings
				if (this._chartView.ChartData != null && this._chartView.ChartData.Count > 0)
				{
					this._chartView.ReleaseChartData();
				}

				this._chartView.ChartData = new ChartData();

				// IsEnginesProduct chooses a scrollable log chart, otherwise a fixed-size log;
				// each series below gets the same type.
				if (this._wrapper.StepContent.IORecordSessionHandler.IsEnginesProduct)
				{
					this._chartView.Type = ChartViewer.ChartType.ScrollableLog;
				}
				else
				{
					this._chartView.Type = ChartViewer.ChartType.FixedSizeLog;
				}
				this._chartView.GridThickness = 1;
				this._chartView.GridLineStyle = new DoubleCollection() { 10, 5 };
				this._chartView.ShowGrid = true;
				this._chartView.ShowSeriesFilter = true;
				this._chartView.YResolution = 0.1;
				this._chartView.XResolution = 1;
				// The X axis spans -100 to 0 with a grid line every 10 units.
				this._chartView.XMinValue = -100;
				this._chartView.XMaxValue = 0;
				this._chartView.YAxisTitleRotation = 270;
				this._chartView.XGridSize = 10;
				this._chartView.YAxisLinesVisible = true;
				this._chartView.XAxisLinesVisible = true;
				this._chartView.BorderBrush = Brushes.Black;

				this._chartView.LeftMargin = new GridLength(30);
				this._chartView.RightMargin = new GridLength(180);

				// Finding out values on the x and y axis
				this._chartView.YGridSize = 5;
				this._chartView.YMinValue = -2;
				this._chartView.YMaxValue = 105;
				this._chartView.YAxisTitleText = "%";

				double minValue = Double.MaxValue;
				double maxValue = Double.MinValue;
				int serieCount = 0;
				string physicalQuantity = "";
				foreach (var ioService in this._wrapper.StepContent.IORecordSessionHandler.IOServices)
				{
					minValue = Math.Min(minValue, ioService.MinValue);
					maxValue = Math.Max(maxValue, ioService.MaxValue);
					ChartSerie serie = new ChartSerie();
					serie.SerieId = ioService.Name;
					if (this._wrapper.StepContent.IORecordSessionHandler.IsEnginesProduct)
					{
						serie.Type = ChartViewer.ChartType.ScrollableLog;
					}
					else
					{
						serie.Type = ChartViewer.ChartType.FixedSizeLog;
					}                    
					serie.Values = new ObservableCollection<List<double>>();
					serie.SerieLegendText = ioService.IO.NamePresentation;
					this._chartView.ChartData.Data = serie;
					serieCount++;
					// Keeps the physical quantity of the last IO, which is only used when there is
					// exactly one series.
					physicalQuantity = ioService.IO.PhysicalQuantity;
				}

				// scaling the YAxis when there is a single serie
				if (serieCount == 1)
				{
					// Aims for about 15 grid steps. If that step exceeds 1, the loop finds the
					// smallest integer step of at least floor(step) that divides the span, accepts
					// it if it gives at least 10 steps and differs from the span, and otherwise
					// widens the span by 1 and tries again.
					double yGridSize = ((Math.Ceiling(maxValue) - Math.Floor(minValue)) / 15); // Resolution for showing grid lines in the chart
					// Example: min 0, max 100 gives a step of 6.67; 6 to 9 do not divide 100, 10
					// does and gives 10 steps, so YGridSize is 10, YMin is floor(0 - 2) = -2 and
					// YMax is 100 + 10 = 110. A step of 1 or less, such as 0.8 for a span of 12,
					// is kept as it is.
					if (yGridSize > 1)
					{
						int decNum = 1;
						int sizeNum = (int)(Math.Ceiling(maxValue) - Math.Floor(minValue));
						while (true)
						{
							decNum = (int)yGridSize;
							while (sizeNum % decNum != 0) { decNum++; }
							if (sizeNum != decNum && sizeNum / decNum >= 10)
							{
								break;
							}
							sizeNum++;
						}
						yGridSize = decNum;
					}
					this._chartView.YGridSize = yGridSize;
					this._chartView.YMinValue = Math.Floor(minValue - Math.Abs((maxValue - minValue) * 0.02));
					this._chartView.YMaxValue = Math.Ceiling(maxValue) + yGridSize;
					this._chartView.YAxisTitleText = MeasurementHelper.GetDefaultUnitNamePresentation(physicalQuantity);
				}

				// Gives each series its own colour so the curves and the series filter can be told
				// apart.
				this._chartView.UniqueDataColorForSeries = true;

				// Readings arrive in RecordUpdated, and a SaveDiagram request saves the chart
				// through SaveDiagram.
				this._wrapper.StepContent.IORecordSessionHandler.RecordUpdated += new EventHandler<IORecordSessionEventArgs>(this.RecordUpdated);

				// Save diagram to file functionality
				this._wrapper.StepContent.IORecordSessionHandler.SaveDiagram += new EventHandler<IORecordSessionEventArgs>(this.SaveDiagram);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Part of GuidedMethod functionality that generates a GuidedMethod custom format diagram with newly added data that contains the graph result from the recordsession chart.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments containing the diagram data to be saved. Namely the IOServices involved in the recording.</param>
		private void SaveDiagram(object sender, IORecordSessionEventArgs e)
		{
			// Same as SaveReadResultDiagram, but the result of Save is not logged.
			try
			{
				if (this._chartView != null)
				{
					this._chartView.Save(e.DiagramFilePath, ImageFormat.Png);
				}
			}
			catch (Exception ex)
			{
				string msg = UIResources.Get<string>("GuidedMethod", "SaveDiagramErrorText");
				ExtendedMessageBox msgb = new ExtendedMessageBox();
				msgb.Show(ex.Message, msg);
			}
		}

		/// <summary>
		/// Updates the charting of the recordsession, with newly read data.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments holding the IO object and the actual data value set.</param>
		private void RecordUpdated(object sender, IORecordSessionEventArgs e)
		{
			// Readings for IOs without a series are dropped; each reading becomes one single-value
			// point.
			ChartSerie serie = this._chartView.ChartData.GetChartSerie(e.IOService.Name);
			if (serie != null)
			{
				List<double> values = new List<double>();
				values.Add(e.Value);
				serie.Values.Add(values);
			}
		}
        
		/// <summary>
		/// This function is used when triggering save recorded data from the common character device button.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void SaveRecordedData_Activated(object sender, EventArgs e)
		{
			// The broker event raised for saving recorded data stops and saves the current record
			// session.
			SaveRecordSessionChartResult();
		}

		/// <summary>
		/// An action method for the save recordsession data button. Then it calls its handler to save the data to file.
		/// </summary>
		private void SaveRecordSessionChartResult()
		{
			// Abort record data
			if (this._wrapper.StepContent == null || this._wrapper.StepContent.IsEmpty)
			{
				// An empty step has no record session to save.
				return;
			}
			// Acts only while recording: stops, writes to file, then detaches, so a SaveDiagram
			// event raised while saving still reaches SaveDiagram.
			if (this._wrapper.StepContent.IORecordSessionHandler.IsRecording)
			{
				this._wrapper.StepContent.IORecordSessionHandler.StopRecording();
				// Save Result
				this._wrapper.StepContent.IORecordSessionHandler.SaveToFile();
				
				this._wrapper.StepContent.IORecordSessionHandler.RecordUpdated -= new EventHandler<IORecordSessionEventArgs>(this.RecordUpdated);
				this._wrapper.StepContent.IORecordSessionHandler.SaveDiagram -= new EventHandler<IORecordSessionEventArgs>(this.SaveDiagram);
			}
		}

		/// <summary>
		/// Triggerd when leaving a Detailed page in a step. Restores buttons and stops any functionality active, such as record session.
		/// </summary>
		private void PrepareToLeaveStep()
		{
			// The wait cursor is shown while recording stops; finally restores both cursors even
			// on the early return or an exception.
			Cursor oldCursor = this.Cursor;
			Cursor oldMouseOverrideCursor = Mouse.OverrideCursor;

			this.Cursor = System.Windows.Input.Cursors.Wait;
			Mouse.OverrideCursor = this.Cursor;
			try
			{
				if (this._wrapper.StepContent == null || this._wrapper.StepContent.IsEmpty)
				{
					return;
				}

				// Abort record data
				if (this._wrapper.StepContent.IORecordSessionHandler.IsRecording)
				{
					this._wrapper.StepContent.IORecordSessionHandler.StopRecording();
					if (this._chartView.ChartData != null && this._chartView.ChartData.Count > 0)
					{
						this._chartView.ReleaseChartData();
					}
				}
				this._wrapper.StepContent.IORecordSessionHandler.RecordUpdated -= new EventHandler<IORecordSessionEventArgs>(this.RecordUpdated);
				this._wrapper.StepContent.IORecordSessionHandler.SaveDiagram -= new EventHandler<IORecordSessionEventArgs>(this.SaveDiagram);

			}
			finally
			{
				this.Cursor = oldCursor;
				Mouse.OverrideCursor = oldMouseOverrideCursor;
			}
		}

		#region Command event handling
		/// <summary>
		/// Called to verify that we can execute IO related command.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void CanExecuteControlIO(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		/// <summary>
		/// Called when IO is executed.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void ActivateControlIOExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Looks up the picture's reader activator by the item's CANaddress and switches the
			// item only if that activator lists an IO service with the same name; a missing
			// activator is logged as a warning.
			IActivatable item = e.Parameter as IActivatable;
			System.Windows.Controls.Primitives.ToggleButton toggleButton = e.OriginalSource as System.Windows.Controls.Primitives.ToggleButton;
			IIOReaderActivator readerActivator = null;

			// A toggle in its null state or a parameter that is not an IActivatable does nothing.
			if (toggleButton.IsChecked == null || item == null)
			{
				return;
			}
			if (this._wrapper.StepContent.Picture.Activators.ContainsKey(item.CANaddress))
			{
				readerActivator = this._wrapper.StepContent.Picture.Activators[item.CANaddress];
			}
			else
			{
				Log.WriteWarningLogEvent(string.Format("IIOReaderActivator for IOService(" + item.IOService.Name + ") not found in server 0x" + item.CANaddress));
				return;
			}
			if (toggleButton.IsChecked.Value)
			{
				// Activation toggle button has been pressed
				foreach (IIOService ioservice in readerActivator.IOServices)
				{
					if (ioservice.Name == item.IOService.Name)
					{
						readerActivator.Activate(item);
						break;
					}
				}
			}
			else
			{
				// Deactivation has been toggled
				foreach (IIOService ioservice in readerActivator.IOServices)
				{
					if (ioservice.Name == item.IOService.Name)
					{
						// Deactivation resets the pin by IO name rather than calling Deactivate on
						// the item.
						readerActivator.ResetPin(item.IOService.IO.Name);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Called to verify that we can execute IO related command.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void CanExecuteActivateIO(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		/// <summary>
		/// Called when IO is executed.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void ActivateIOExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Routes activation by the toggle's Tag: dynamic picture toggles go to DynPicture, all
			// others to IOReadActivateHandler.
			IActivatable item = e.Parameter as IActivatable;
			System.Windows.Controls.Primitives.ToggleButton toggleButton = e.OriginalSource as System.Windows.Controls.Primitives.ToggleButton;

			if (toggleButton.IsChecked == null || item == null)
			{
				return;
			}

			if (toggleButton.IsChecked.Value)
			{
				// Activation toggle button has been pressed
				try
				{
					if (toggleButton.Tag != null && toggleButton.Tag.Equals(DYNAMIC_PICTURE))
					{
						this._wrapper.StepContent.DynPicture.Activate(item);
					}
					else
					{
						this._wrapper.StepContent.IOReadActivateHandler.Activate(item);
					}
				}
				catch (Exception ex)
				{
					// A failed activation unchecks the toggle again so the button matches the IO's
					// state; a failed deactivation leaves the toggle unchecked.
					toggleButton.IsChecked = false;

					ExtendedMessageBox errMsg = new ExtendedMessageBox();
					errMsg.Show(ex.Message, "ActivationFailure");
				}
			}
			else
			{
				// Deactivation has been toggled
				try
				{
					if (toggleButton.Tag != null && toggleButton.Tag.Equals(DYNAMIC_PICTURE))
					{
						this._wrapper.StepContent.DynPicture.Deactivate(item);
					}
					else
					{
						this._wrapper.StepContent.IOReadActivateHandler.Deactivate(item);
					}
				}
				catch (Exception ex)
				{
					ExtendedMessageBox errMsg = new ExtendedMessageBox();
					errMsg.Show(ex.Message, "DeactivationFailure");
				}
			}
		}

		/// <summary>
		/// Called to verify that we can execute the specific service.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void CanActivateSpecificService(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		/// <summary>
		/// Called when a specific service is to be activated.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void ActivateSpecificServiceExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				// A non-empty picture uses its SpecificServiceReaderActivator, and does nothing if
				// there is none; otherwise the step's SpecificServiceHandler activates the
				// service.
				ISpecificService service = e.Parameter as ISpecificService;
				if (!this._wrapper.StepContent.Picture.IsEmpty)
				{
					if (this._wrapper.StepContent.Picture.SpecificServiceReaderActivator != null)
					{
						this._wrapper.StepContent.Picture.SpecificServiceReaderActivator.Activate(service);	
					}
				}
				else
				{
					this._wrapper.StepContent.SpecificServiceHandler.Activate(service);
				}
			}
			catch (Exception ex)
			{
				ExtendedMessageBox msg = new ExtendedMessageBox();
				msg.Show("Failed to activate specificservice: " + ex.Message, "SpecificService Activation Error", ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Error);
			}
		}

		/// <summary>
		/// Called to verify that we can execute monitor IO related command.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void CanExecuteMonitorIO(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
			// Marking it handled stops the CanExecute query from routing further.
			e.Handled = true;
		}

		/// <summary>
		/// Called when grapically monitoring an IO object.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void MonitorIOExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				// Opens a modal chart window that follows one IO. A continuous IO uses its own
				// range; a discrete IO is charted by index, so three discrete values give a range
				// of 0 to 2.
				e.Handled = true;
				this._ioservice = e.Parameter as IIOService;
				this._reader = this._wrapper.CreateIOReader(this._ioservice);
				if (this._reader == null)
				{
					// With no reader nothing opens; finally still runs with a null reader.
					return;
				}
				this._reader.Add(this._ioservice, "");
				this._reader.ReadRequestPerformed += new EventHandler<ReadRequestEventArgs>(this._reader_ReadRequestPerformed);
				double minValue;
				double maxValue;
				if (this._ioservice.IsContinuous)
				{
					minValue = this._ioservice.MinValue;
					maxValue = this._ioservice.MaxValue;
				}
				else
				{
					maxValue = this._ioservice.DiscreteValues.Count - 1;
					minValue = 0;
				}
				this._chartWindow = new ChartWindow() { MaxValue = maxValue, MinValue = minValue, HeaderTitleText = this._ioservice.IO.NamePresentation };
				this._chartWindow.Initialize();
				this._chartWindow.Owner = this;

				// add legend items
				for (int i = this._ioservice.DiscreteValues.Count - 1; i >= 0; i--)
				{
					Ixrano.Sdp.ECU.IDiscreteValue discreteValue = this._ioservice.DiscreteValues[i];
					string header;
					if(string.IsNullOrEmpty(discreteValue.ImagePath))
						header = string.Format("{0} = {1}", i, discreteValue.NamePresentation);
					else
						header = string.Format("{0} =", i);
					this._chartWindow.AddLegend(new LegendData(header, discreteValue.ImagePath));
				}

				// Reading starts before ShowDialog, which blocks until the chart window closes;
				// finally then detaches the handler and stops reading.
				this._reader.StartReading();
				this._chartWindow.ShowDialog();
			}
			catch(Exception ex)
			{
				ExtendedMessageBox msg = new ExtendedMessageBox();
				msg.Show("Failed to create chart dialog: " + ex.Message, "Error");
			}
			finally
			{
				if (this._reader != null)
				{
					this._reader.ReadRequestPerformed -= new EventHandler<ReadRequestEventArgs>(this._reader_ReadRequestPerformed);
					this._reader.StopReading();
				}
				this._reader = null;
			}
		}

		/// <summary>
		/// Called upon reception of reading.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments holding the actual value.</param>
		private void _reader_ReadRequestPerformed(object sender, ReadRequestEventArgs e)
		{
			IMeasurement measurement = e.Measurement;

			// Readings without a measurement or service, or for another IO, are ignored.
			if (measurement == null || e.IOService == null || this._ioservice.Name != e.IOService.Name)
				return;

			// Off the UI thread, the update is invoked synchronously and the reading thread then
			// blocks for 100 ms before returning.
			if (!System.Windows.Application.Current.CheckAccess())
			{
				System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
				{
					this.UpdateChartWindow(measurement);
				}));
				System.Threading.Thread.Sleep(100);
				return;
			}
			this.UpdateChartWindow(measurement);
		}

		/// <summary>
		/// Updates the chart window.
		/// </summary>
		/// <param name="measurement">Measurement.</param>
		private void UpdateChartWindow(IMeasurement measurement)
		{
			// Continuous values are plotted in the standard unit. A discrete value is plotted as
			// its index in the measurement's Values, matching the legend numbering: with Values
			// Off and On and current value On, the plot gets 1. No name match means no update.
			if (this._chartWindow == null)
				return;
			if (measurement.Type == MeasurementType.Continuous)
			{
				IContinuousMeasurement continuousMeasurement = measurement as IContinuousMeasurement;
				if (continuousMeasurement != null)
				{
					this._chartWindow.YAxisTitleText = continuousMeasurement.PhysicalQuantity.StandardUnit.NamePresentation;
					this._chartWindow.Update(new ChartWindowData() { Value = continuousMeasurement.ValueInStandardUnit });
				}
			}
			else
			{
				IDiscreteMeasurement discreteMeasurement = measurement as IDiscreteMeasurement;
				if (discreteMeasurement != null)
				{
					int i = 0;
					foreach (Ixrano.Sdp.Measurement.IDiscreteValue discreteValue in discreteMeasurement.Values)
					{
						if (discreteValue.Name == discreteMeasurement.Value.Name)
						{
							this._chartWindow.Update(new ChartWindowData() { Value = i });
							break;
						}
						i++;
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// All IO Controller need to be clear upon close of window.
		/// </summary>
		private void RestoreActivatables()
		{
			// Deactivates every activated read/activate item, logging failures, then deactivates
			// every picture item with an activator and every dynamic picture activatable whether
			// or not it is activated, ignoring their failures.
			if (this._wrapper.StepContent == null || this._wrapper.StepContent.IsEmpty)
			{
				return;
			}
			if (this._wrapper.StepContent.IOReadActivateHandler == null)
			{
				return;
			}
			ObservableCollection<IActivatable> readActivatableItems = this._wrapper.StepContent.IOReadActivateHandler.Activatables;
			if (readActivatableItems != null)
			{
				// Reset activated IO's according to temporary values.
				foreach (IActivatable i in readActivatableItems)
				{
					if (i.IsActivated) // Deactivate Activated
					{
						try
						{
							this._wrapper.StepContent.IOReadActivateHandler.Deactivate(i);
						}
						catch (Exception ex)
						{
							// A failing read/activate deactivation is logged and the restore
							// continues. Failures for picture and dynamic picture items
							// are ignored.
							Log.WriteWarningLogEvent("Deactivation of IOService(" + i.IOService.Name + ") failed: " + ex.Message);
						}
					}
					
				}
			}
			if (this._wrapper.StepContent.Picture != null)
			{
				foreach (StepPictureItem item in this._wrapper.StepContent.Picture.Items)
				{
					if (item.Activator != null)
					{
						try
						{
							this._wrapper.StepContent.Picture.Deactivate(item.Activator);
						}
						catch (Exception)
						{
						}
					}
				}
			}
			if (this._wrapper.StepContent.DynPicture != null)
			{
				
				foreach (var v in this._wrapper.StepContent.DynPicture.Activators.Values)
				{
					if (v != null)
					{
						foreach (var item in v.Activatables)
						{
							if (item != null)
							{
								try
								{
									this._wrapper.StepContent.DynPicture.Deactivate(item);
								}
								catch (Exception)
								{
									
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Workaround for keyboard navigation in the user input list.
		/// When keyboard focus moves from a textbox to a list view item, a Tab key is fired.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		private void OnLostKeyBoardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
		{
			// Always marks the event handled. Only an exact TextBox to ListViewItem focus move,
			// compared by type name so subclasses do not match, injects a synthetic Tab key down
			// through the input manager.
			e.Handled = true;
			if (e.OldFocus != null && e.NewFocus != null &&
				"TextBox" == e.OldFocus.GetType().Name && "ListViewItem" == e.NewFocus.GetType().Name &&
				System.Windows.Input.Keyboard.PrimaryDevice.ActiveSource != null)
			{
				var pDown = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Tab);
				pDown.RoutedEvent = Keyboard.KeyDownEvent;
				InputManager.Current.ProcessInput(pDown);
			}

			
		}

		private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
		}

		private void _dynamicPicture_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Copies the rendered picture size to the canvas; the changed Width and Height re-run
			// the position converters of every overlay.
			canvas1.Width = _dynamicPicture.ActualWidth;
			canvas1.Height = _dynamicPicture.ActualHeight;
		}

		private void SaveChartButton_Click(object sender, RoutedEventArgs e)
		{
			// Writes the read result to a PDF through the step's ReadResultHandler; the button is
			// only visible after read result charting has been set up.
			Log.WriteInfoLogEvent("SaveChartButton_Click");
			this._wrapper.StepContent.ReadResultHandler.SaveToPdfFile();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// PropertyChanged only reports later changes, so the current step content and
			// information are applied once here.
			WindowBehaviours.SetCanForceCloseWithPanicKey(this, true);
			this.OnStepContentChanged();
			this.OnStepInformationChanged();
		}

		private void Window_Closed(object sender, EventArgs e)
		{
			// Cancels only if the guide still runs, as when the window is closed by its own close
			// button.
			if (this._wrapper.IsGuideRunning)
			{
				this._wrapper.CancelGuide(); // If abort keys has been pressed or the exit button, this is already called. This is for closing with the x button. Then also cancel has to be called.
			}

			// Stops any recording before all IOs are deactivated and the chart handlers are
			// detached.
			PrepareToLeaveStep();
			RestoreActivatables();
			if (this._wrapper.StepContent != null && this._wrapper.StepContent.IOReadActivateHandler != null)
			{
				this._wrapper.StepContent.IOReadActivateHandler.ActivatableUpdated -= new EventHandler<Ixrano.Sdp.ECU.ReadActivateEventArgs>(ActivatableUpdated);
			}
			// Unhooks the hover handlers from the activatable panels still on the canvas.
			foreach (var v in this.canvas1.Children)
			{
				System.Windows.Controls.Panel p = v as System.Windows.Controls.Panel;
				if (p != null)
				{
					p.MouseEnter -= new System.Windows.Input.MouseEventHandler(this.Panel_MouseEnter);
					p.MouseLeave -= new System.Windows.Input.MouseEventHandler(this.Panel_MouseLeave);
				}
			}

			// The step handler subscriptions can only be detached while StepContent is still set.
			if (this._wrapper.StepContent == null)
			{
				return;
			}
			if (this._wrapper.StepContent.IOReadActivateHandler != null)
			{
				this._wrapper.StepContent.IOReadActivateHandler.ActivatableUpdated -= new EventHandler<Ixrano.Sdp.ECU.ReadActivateEventArgs>(ActivatableUpdated);
			}
			if(this._wrapper.StepContent.ReadResultHandler != null)
			{
				this._wrapper.StepContent.ReadResultHandler.ReadResultUpdated -= new EventHandler<ReadResultEventArgs>(ReadResultUpdated);
			}
			if(this._wrapper.StepContent.ReadResultHandler != null)
			{
				this._wrapper.StepContent.ReadResultHandler.SaveDiagram -= new EventHandler<ReadResultEventArgs>(SaveReadResultDiagram);
			}
			if(this._wrapper.StepContent.IORecordSessionHandler != null)
			{
				this._wrapper.StepContent.IORecordSessionHandler.RecordUpdated -= new EventHandler<IORecordSessionEventArgs>(RecordUpdated);
			}
			if(this._wrapper.StepContent.IORecordSessionHandler != null)
			{
				this._wrapper.StepContent.IORecordSessionHandler.SaveDiagram -= new EventHandler<IORecordSessionEventArgs>(SaveDiagram);
			}
		}
	}
}
