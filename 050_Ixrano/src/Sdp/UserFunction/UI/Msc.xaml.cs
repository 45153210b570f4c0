/*
 * Draws a message sequence chart on a WPF canvas from the data that an MscModelWrapper supplies.
 * Initialize must run first; it stores the wrapper and subscribes to the scenario-selection and
 * print events, and ViewClosing removes those subscriptions. A scenario selection resets scrolling
 * and has the wrapper prepare the chart, and DrawDiagram then rebuilds the whole canvas on each
 * call from the scroll handler. Each rebuild draws a header band of instance labels at the scroll
 * offset, then one row per time-sorted shape 45 pixels apart, then group shapes, then the vertical
 * instance lines. The shape objects are built with this control as their parent, and the public
 * lookup methods return x and y positions from the label and row lists. Printing redraws at offset
 * 0, writes a PNG to the wrapper's temporary folder and publishes the canvas size.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using Ixrano.Sdp.User.UserFunctionUI;
using Ixrano.Sdp.UserFramework.UI;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.User;
using Ixrano.Sdp.UserFunction.User;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.NavigationFramework;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.UserFunction.UI
{
    /// <summary>
    /// Sorts MscShape objects by ascending TimeId; for TimeIds 3 and 7 the result is -4, so 3 comes
    /// first, and any object that is not an MscShape causes an InvalidCastException.
    /// </summary>
    public class TimeIdComparer : IComparer
    {
        public TimeIdComparer()
        {
        }
        int IComparer.Compare(Object x, Object y)
        {
            MscShape l = (MscShape)x;
            MscShape r = (MscShape)y;

            return (l.TimeId - r.TimeId);
        }
    }

    public partial class Msc : UserControl, IView
    {
        const int LEFT_MARGIN = 30;
        const int TOP_MARGIN = 10;
        /// <summary>
        /// Pixel height of the header band; the short lines under the labels end here, and the long
        /// instance lines start here.
        /// </summary>
        const double INSTANCE_AREA_HEIGHT = 50;
        private MscModelWrapper _wrapper;
        /// <summary>
        /// Instance names from the wrapper, replaced on every call to DrawInstanceLabels.
        /// </summary>
        private ArrayList _instanceList = new ArrayList();
        /// <summary>
        /// InstanceLabel entries in left-to-right drawing order; every x-position lookup and
        /// instance line uses this list.
        /// </summary>
        private readonly ArrayList _instanceLabelList = new ArrayList();
        /// <summary>
        /// Sequence items in TimeId order, one row each; FindSequenceItem indexes into this list.
        /// </summary>
        private readonly ArrayList _shapes = new ArrayList();                   // Events, Functions etc...
        private readonly ArrayList _multiShapes = new ArrayList();              // Alternatives etc...
        private InstanceLabel _instanceLabel;
        private Label _label;
        /// <summary>
        /// Holds the result of the wrapper's ShowMsc; DrawDiagram does nothing while it is false.
        /// </summary>
        private bool _mscCreated = false;
        /// <summary>
        /// True only while ScrollViewer_ScrollChanged is redrawing, which stops DrawInstanceLabels
        /// from forcing a layout pass.
        /// </summary>
        private bool _scrollChanged = false;
        /// <summary>
        /// A single Back item shared by every label's context menu; it is added while a menu opens
        /// and removed when it closes.
        /// </summary>
        private MenuItem _menuItemBack;

        public Msc()
        {
            InitializeComponent();
        }

        #region event subscription
        /// <summary>
        /// Must mirror SubscribeForExternalEvents, with the same event names and handlers, or the
        /// handlers stay attached after the view closes.
        /// </summary>
        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<string>>("UserFunction.FunctionalDiagram.ScenarioViewSelectionChanged").Activated -= ShowMsc_Activated;
            EventManager.Event<GenericEventArgs<string>>("UserFunction.FunctionalDiagram.PrintFunctionalDiagram").Activated -= PrintMscCanvas;
        }
        private void SubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<string>>("UserFunction.FunctionalDiagram.ScenarioViewSelectionChanged").Activated += ShowMsc_Activated;
            EventManager.Event<GenericEventArgs<string>>("UserFunction.FunctionalDiagram.PrintFunctionalDiagram").Activated += PrintMscCanvas;
        }

        #endregion
        /// <summary>
        /// Forces a measure and arrange pass at the canvas's set Width and Height, so labels that
        /// were just added get a valid ActualWidth.
        /// </summary>
        private void Render()
        {
            Size theSize = new Size(MscCanvas.Width, MscCanvas.Height);

            MscCanvas.Measure(theSize);
            MscCanvas.Arrange(new Rect(0, 0, theSize.Width, theSize.Height));
        }
        /// <summary>
        /// Lays labels out from LEFT_MARGIN, each one followed by a 30 pixel gap; with label widths
        /// 80 and 60 they sit at 30 and 140, lastLabelPosition ends at 230, and the canvas width
        /// becomes 280. The verticalOffset keeps the band at the top of the visible area while
        /// scrolling.
        /// </summary>
        private void DrawInstanceLabels(double verticalOffset)
        {
            // As this method may be called multiple times we need to clear out any previous items
            _instanceList.Clear();
            _instanceLabelList.Clear();

            _instanceList = _wrapper.getInstances();

            // A new Back item is made on each call, so its Click handler belongs to this drawing's
            // item.
            _menuItemBack = new MenuItem();
            _menuItemBack.Header = UIResources.Get<string>("UserFunction", "BackNavHeader");
            _menuItemBack.Click += NavigationBackMenu_Click;

            // The min size (in pixels) for the label, on each side of the instance label content. These will expand as needed.
            Thickness borderSize = new Thickness(1);
            int lastLabelPosition = LEFT_MARGIN;
            // draw the background, so we won't see the timer diagram behind the instance labels when scrolling
            Rectangle temp = new Rectangle();
            temp.Height = INSTANCE_AREA_HEIGHT;
            // The extra 500 pixels keep the band wider than the canvas, whose width is only
            // recalculated after the labels are placed.
            temp.Width = MscCanvas.Width + 500;
            temp.Fill = Brushes.White;
            // Z-order 200 places the band under the labels (500) and header lines (550) but above
            // the arrows, notes and instance lines, which use 0.
            Panel.SetZIndex(temp, 200);
            Canvas.SetTop(temp, verticalOffset);
            this.MscCanvas.Children.Add(temp);

            // loop instance list and draw them all
            int maxIndex = _instanceList.Count;
            int loopIndex;
            for (loopIndex = 0; loopIndex < maxIndex; ++loopIndex)
            {
                String instanceName = _instanceList[loopIndex] as System.String;

                _label = new Label();
                _label.Content = instanceName;
                _label.BorderThickness = borderSize;
                _label.BorderBrush = Brushes.Black;
                _label.Background = Brushes.White;

                ContextMenu theMenu = _wrapper.GetMenu(instanceName);
                // Only labels whose wrapper menu has at least one item get a context menu, so only
                // those labels can show the Back item.
                if (theMenu.Items.Count > 0)
                {
                    _label.ContextMenu = theMenu;
                    _label.ContextMenuOpening += new ContextMenuEventHandler(_label_ContextMenuOpening);
                    _label.ContextMenuClosing += new ContextMenuEventHandler(_label_ContextMenuClosing);
                }

                Panel.SetZIndex(_label, 500);
                this.MscCanvas.Children.Add(_label);

                // update layout to get correct sizes of the labels
                if ((0 == verticalOffset) && !_scrollChanged)
                {
                    Render();
                }

                this.MscCanvas.UpdateLayout();
                Canvas.SetLeft(_label, lastLabelPosition);
                Canvas.SetTop(_label, verticalOffset + TOP_MARGIN);
                _instanceLabel = new InstanceLabel(_label, instanceName, lastLabelPosition);

                // Moves the next label's left edge past this label's width plus the margin.
                lastLabelPosition = (int)_label.ActualWidth + LEFT_MARGIN + lastLabelPosition;
                _instanceLabelList.Add(_instanceLabel);
            }

            // update width to fit so no items hides the last instance label
            this.MscCanvas.Width = lastLabelPosition + 50;

            // loop instance label list and draw lines
            foreach (InstanceLabel il in _instanceLabelList)
            {
                Line mscLine = new Line();
                mscLine.X1 = il.Center;
                mscLine.X2 = il.Center;
                mscLine.Y1 = il.Height + TOP_MARGIN + verticalOffset;
                mscLine.Y2 = verticalOffset + INSTANCE_AREA_HEIGHT;
                mscLine.Stroke = System.Windows.Media.Brushes.Black;

                Panel.SetZIndex(mscLine, 550);
                this.MscCanvas.Children.Add(mscLine);
            }
        }


        /// <summary>
        /// Adds the shared Back item only when navigation history exists and the item is not
        /// already present; the closing handler takes it out again.
        /// </summary>
        void _label_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            Label l = sender as Label;

            try 
            {
                // ContextMenu cannot be null here, because this handler is attached only to labels
                // that were given a menu.
                if (l != null && NavigationUtility.HasNavigationHistory)
                {
                    if (!l.ContextMenu.Items.Contains(_menuItemBack))
                    {
                        l.ContextMenu.Items.Add(_menuItemBack);
                    }
                }
            } 
            catch (Exception) 
            {
                // Just in case, no crash.
                if (l != null && l.ContextMenu.Items.Contains(_menuItemBack))
                {
                    l.ContextMenu.Items.Remove(_menuItemBack);
                }

                Log.WriteInfoLogEvent("Could not create backward menu item");
            }
        }


        /// <summary>
        /// Removes the shared Back item when the menu closes, so the wrapper's menu never keeps it
        /// between openings.
        /// </summary>
        void _label_ContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            try 
            {
                Label l = sender as Label;

                if (l != null && l.ContextMenu.Items.Contains(_menuItemBack))
                {
                    l.ContextMenu.Items.Remove(_menuItemBack);
                }
            } 
            catch (Exception) 
            {
                Log.WriteInfoLogEvent("Unable to remove backward menu item from the context menu");   
            }
        }


        /// <summary>
        /// Redraws at vertical offset 0 so the header sits at the top of the image rather than at
        /// the scroll position. With a null or empty path it returns false and writes nothing,
        /// although the redraw has already happened.
        /// </summary>
        private bool Save(string filePath)
        {
            // A bit stupid but works.
            DrawDiagram(0);
            if (!String.IsNullOrEmpty(filePath))
            {
                MscCanvas.UpdateLayout();

                // Casting to int drops any fraction of the canvas size; the bitmap uses 96 dpi, so
                // one pixel matches one device-independent unit.
                int width = (int)MscCanvas.Width;
                int height = (int)MscCanvas.Height;
                RenderTargetBitmap rtb = new RenderTargetBitmap(width,
                                                                height, //dimensions of the canvas
                                                                96.0,                    // dpi
                                                                96.0,                    // dpi
                                                                PixelFormats.Pbgra32);    // pixelformat

                Rectangle background = new Rectangle();
                background.Width = width;
                background.Height = height;
                background.Fill = System.Windows.Media.Brushes.White;

                rtb.Render(background);

                // Each canvas child is rendered into the same bitmap in the order of the children
                // collection.
                foreach (Visual v in MscCanvas.Children)
                {
                    rtb.Render(v);
                }

                // Freezing makes the bitmap read-only before it is wrapped in a frame for the
                // encoder.
                if (rtb.CanFreeze)
                {
                    rtb.Freeze();
                }

                BitmapFrame theFrame = BitmapFrame.Create(rtb);
                PngBitmapEncoder theEncoder = new PngBitmapEncoder();
                theEncoder.Frames.Add(theFrame);

                // FileMode.Create overwrites any existing file at the path, and the using block
                // closes the stream after the encoder writes.
                using (FileStream fstream = new FileStream(filePath, FileMode.Create))
                {
                    theEncoder.Save(fstream);
                    fstream.Flush();
                }

                return true;
            }

            else
            {
                return false;
            }
        }

        /// <summary>
        /// Any direction other than "left" draws the right arrow; when color is false the black
        /// image variant is used. The top is set 4 pixels above y so the 9 pixel image sits across
        /// the line at y.
        /// </summary>
        public void DrawArrow(double x, double y, string direction, bool color)
        {
            Image arrow = new Image();
            arrow.Width = 10;
            arrow.Height = 9;

            BitmapImage logo = new BitmapImage();
            logo.BeginInit();
            try
            {
                Uri uri;
                if (direction == "left")
                {
                    if (!color)
                        uri = new Uri(@"Resources\left_arrow_black.png", UriKind.RelativeOrAbsolute);
                    else
                        uri = new Uri(@"Resources\left_arrow.png", UriKind.RelativeOrAbsolute);
                }
                else
                {
                    if (!color)
                        uri = new Uri(@"Resources\right_arrow_black.png", UriKind.RelativeOrAbsolute);
                    else
                        uri = new Uri(@"Resources\right_arrow.png", UriKind.RelativeOrAbsolute);
                }
                logo.UriSource = uri;
                logo.DecodePixelWidth = 10;
                logo.DecodePixelHeight = 9;
                logo.EndInit();

                arrow.Source = logo;
                Canvas.SetLeft(arrow, x);
                Canvas.SetTop(arrow, y - 4);
                Panel.SetZIndex(arrow, 0);
                this.MscCanvas.Children.Add(arrow);
            }
            catch (UriFormatException e)
            {
                ExtendedMessageBox msg = new ExtendedMessageBox();
                msg.Show(e.ToString());
            }
        }

        /// <summary>
        /// A null note causes a NullReferenceException when Length is read. The 13 by 15 icon's
        /// top-left corner is placed at (x, y), and the full note text appears as its tooltip.
        /// </summary>
        public void DrawNote(double x, double y, string note)
        {
            // Don't draw a note if there isn't any
            if (note.Length == 0)
                return;

            Image arrow = new Image();
            arrow.Width = 13;
            arrow.Height = 15;

            BitmapImage logo = new BitmapImage();
            logo.BeginInit();
            try
            {
                Uri uri = new Uri(@"Resources\Note.png", UriKind.RelativeOrAbsolute);
                logo.UriSource = uri;
                logo.DecodePixelWidth = 13;
                logo.DecodePixelHeight = 15;
                logo.EndInit();

                arrow.Source = logo;
                if (note.Length > 0)
                {
                    ToolTip toolTip = new ToolTip();
                    toolTip.Content = note;
                    arrow.ToolTip = toolTip;
                }
                Canvas.SetLeft(arrow, x);
                Canvas.SetTop(arrow, y);
                Panel.SetZIndex(arrow, 0);
                this.MscCanvas.Children.Add(arrow);
            }
            catch (UriFormatException e)
            {
                ExtendedMessageBox msg = new ExtendedMessageBox();
                msg.Show(e.ToString());
            }
        }

        /// <summary>
        /// Each instance line runs from the bottom of the header band down to height, and a 30 by
        /// 10 black bar centred on the line (Center - 15) closes it. With three rows DrawDiagram
        /// passes 80 + 3 * 45 + 50 = 265, so the canvas height becomes 315.
        /// </summary>
        private void DrawInstanceLines(int height)
        {
            foreach (InstanceLabel il in _instanceLabelList)
            {
                Line mscLine = new Line();
                mscLine.X1 = il.Center;
                mscLine.X2 = il.Center;
                mscLine.Y1 = INSTANCE_AREA_HEIGHT;
                mscLine.Y2 = height;
                mscLine.Stroke = System.Windows.Media.Brushes.Black;

                Panel.SetZIndex(mscLine, 0);
                this.MscCanvas.Children.Add(mscLine);

                Rectangle emptyInstance = new Rectangle();
                emptyInstance = new Rectangle();
                emptyInstance.Fill = System.Windows.Media.Brushes.Black;
                emptyInstance.Width = 30;
                emptyInstance.Height = 10;
                Canvas.SetLeft(emptyInstance, il.Center - 15);
                Canvas.SetTop(emptyInstance, height);
                Panel.SetZIndex(emptyInstance, 0);
                this.MscCanvas.Children.Add(emptyInstance);
            }

            // Update with enough height to not hide the last instance item
            this.MscCanvas.Height = height + 50;
        }

        /// <summary>
        /// An exact name match is checked first; if that fails, a name containing underscores is
        /// split, so "ControlUnit_1_2" also matches "ControlUnit", "1" or "2". The first label in
        /// the list that matches wins, and an unknown name returns 0, the canvas's left edge.
        /// </summary>
        public int GetInstanceItemPosition(String name)
        {
            foreach (InstanceLabel il in _instanceLabelList)
            {
                if (il.Name == name)
                {
                    return il.Center;
                }

                if (il.Name.Contains("_"))
                {
                    // Instance is a multi instance ie ControlUnit_1_2
                    String[] separators = new String[1];
                    separators[0] = "_";

                    String[] multi = il.Name.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                    foreach (String str in multi)
                    {
                        if (str == name)
                        {
                            return il.Center;
                        }
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the list object itself, so the caller sees later rebuilds and any changes it
        /// makes.
        /// </summary>
        public ArrayList MscInstance
        {
            get
            {
                return _instanceLabelList;
            }
        }

        /// <summary>
        /// Source and destination use the same lookup; both return the label's center x.
        /// </summary>
        public int GetInstanceItemSource(String name)
        {
            return GetInstanceItemPosition(name);
        }

        public int GetInstanceItemDestination(String name)
        {
            return GetInstanceItemPosition(name);
        }

        /// <summary>
        /// A negative index logs a warning and returns 0, and an index past the end returns the
        /// last row's y. Any other index expects _shapes to hold at least one SequenceItem.
        /// </summary>
        public int FindSequenceItem(int index)
        {
            if (index < 0)
            {
                Log.WriteWarningLogEvent("MSC: index out of bounds." +
                                    "Error in: \'ExternalData\\MSC\\Adapter\\Result\\mscdata.zip\'");
                return 0;
            }

            if (index < _shapes.Count)
            {
                SequenceItem seqItem = _shapes[index] as SequenceItem;
                return seqItem.GetItemYPos();
            }
            else
            {
                SequenceItem seqItem = _shapes[_shapes.Count - 1] as SequenceItem;
                return seqItem.GetItemYPos();
            }
        }

        /// <summary>
        /// Returns 0 when there are no labels, as does FindLastInstanceLabelCenter.
        /// </summary>
        public int FindFirstInstanceLabelCenter()
        {
            if (_instanceLabelList.Count <= 0)
            {
                return 0;
            }

            InstanceLabel item = _instanceLabelList[0] as InstanceLabel;
            return item.Center;
        }

        public int FindLastInstanceLabelCenter()
        {
            int maxIndex = _instanceLabelList.Count;

            if (maxIndex <= 0)
            {
                return 0;
            }

            InstanceLabel item = _instanceLabelList[maxIndex - 1] as InstanceLabel;
            return item.Center;
        }

        /// <summary>
        /// Resets scrolling to the top-left and clears the canvas before the wrapper prepares the
        /// scenario named by e.Value. On success the canvas shrinks to 100 by 100; DrawDiagram
        /// later sets its width from the labels and its height from the rows.
        /// </summary>
        private void ShowMsc_Activated(Object sender, GenericEventArgs<String> e)
        {

            DiagramScroll.ScrollToHome();
            DiagramScroll.ScrollToLeftEnd();
            MscCanvas.Children.Clear();

            _mscCreated = _wrapper.ShowMsc(e.Value);

            if (!_mscCreated)
            {
                return;
            }

            MscCanvas.Width = 100;
            MscCanvas.Height = 100;
        }

        /// <summary>
        /// The file name is the temporary folder path joined to the scenario name with no separator
        /// added, so that path must end with one. The size is sent after Save, whatever Save
        /// returned.
        /// </summary>
        private void PrintMscCanvas(Object sender, GenericEventArgs<String> e)
        {
            // Force redrawing of MSC
            _mscCreated = _wrapper.ShowMsc(e.Value);

            if (!_mscCreated)
            {
                return;
            }

            string filePath = _wrapper.GetTemporaryFolderPath() + e.Value + ".png";

            Save(filePath);

            Size measuredSize = new Size(MscCanvas.ActualWidth, MscCanvas.ActualHeight);
            GenericEventArgs<Size> eventArgs = new GenericEventArgs<Size>(measuredSize);
            EventManager.Invoke("UserFunction.Msc.CurrentFunctionalDiagramSize", this, eventArgs);
        }

        /// <summary>
        /// Throws NullReferenceException when the wrapper is not an MscModelWrapper. Each call adds
        /// another event subscription, so it must be called once per view.
        /// </summary>
        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as MscModelWrapper;
            if (_wrapper == null)
            {
                throw new NullReferenceException();
            }
            SubscribeForExternalEvents();
        }

        public void ModelLoaded()
        {
            // Using this method for anything is not recommended!
        }

        /// <summary>
        /// Unsubscribes so that no later print or selection events reach this view.
        /// </summary>
        public void ViewClosing()
        {
            UnsubscribeForExternalEvents();
        }

        /// <summary>
        /// Rebuilds the whole canvas on each call. The white background takes the canvas size as it
        /// is before the header and instance lines resize it, and it sits at z-order -1 under
        /// everything else.
        /// </summary>
        public void DrawDiagram(double vOffset)
        {
            if (!_mscCreated)
            {
                return;
            }

            MscCanvas.Children.Clear();

            Rectangle background = new Rectangle();
            background.Width = MscCanvas.Width;
            background.Height = MscCanvas.Height;
            background.Fill = System.Windows.Media.Brushes.White;
            this.MscCanvas.Children.Add(background);
            Canvas.SetLeft(background, 0);
            Canvas.SetTop(background, 0);
            Panel.SetZIndex(background, -1);

            DrawInstanceLabels(vOffset);
            ArrayList mscShapes = _wrapper.getShapes();                             //Events, Functions etc.
            // Sorting by TimeId makes the rows run top to bottom in time order; ArrayList.Sort is
            // not stable, so shapes with equal TimeIds can appear in either order.
            mscShapes.Sort(new TimeIdComparer());
            _shapes.Clear();                                                         // Remove everything that was already in shapes
            _multiShapes.Clear();

            // Loop the MscShapes list and create the correct shape according to type. The data objects
            // will be converted to shapes inheriting the MscItem class.
            foreach (MscShape tmp in mscShapes)
            {
                SequenceEventData x = tmp as SequenceEventData;
                if (x != null)
                {
                    EventSequence eventSequence = new EventSequence(x,                 //Time
                                                                    this,               //the parent
                                                                    this.MscCanvas);    //Canvas
                    _shapes.Add(eventSequence);
                    continue;
                }

                SequenceFunctionData f = tmp as SequenceFunctionData;
                if (f != null)
                {
                    FunctionSequence functionSequence = new FunctionSequence(f, this);  //Time
                    _shapes.Add(functionSequence);
                    continue;
                }

                SequenceReferenceData r = tmp as SequenceReferenceData;
                if (r != null)
                {
                    ReferenceSequence refSequence = new ReferenceSequence(r, this);
                    refSequence.RefMenu = _wrapper.GetSeqItemRefMenu();
                    _shapes.Add(refSequence);
                    continue;
                }

                TimerData t = tmp as TimerData;
                if (t != null)
                {
                    TimerSequence timerSequence = new TimerSequence(t, this);
                    _shapes.Add(timerSequence);
                    continue;
                }

                AlternativeGroupData a = tmp as AlternativeGroupData;
                if (a != null)
                {
                    AltGroup altGroup = new AltGroup(a, this);
                    _multiShapes.Add(altGroup);
                    continue;
                }
            }

            // The first row is at y 80 and each later row is 45 below the one before it, so three
            // rows sit at 80, 125 and 170, and height ends at 215.
            int height = 80;
            foreach (SequenceItem si in _shapes)
            {
                si.Draw(this.MscCanvas, height);
                height += 45;
            }

            // Group shapes are drawn after all rows exist and receive 0 instead of a row position.
            foreach (SequenceItem si in _multiShapes)
            {
                si.Draw(this.MscCanvas, 0);
            }

            // The 50 extra pixels leave a gap below the last row before the instance lines end.
            DrawInstanceLines(height + 50);
        }

        /// <summary>
        /// Sets the flag only for the duration of the redraw, so a draw from anywhere else still
        /// forces the initial Render.
        /// </summary>
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            _scrollChanged = true;
            DrawDiagram(e.VerticalOffset);
            _scrollChanged = false;
        }


        /// <summary>
        /// Moves to the next entry from the navigation history, if there is one.
        /// </summary>
        private void NavigationBackMenu_Click(object sender, RoutedEventArgs e)
        {
            INavigation n = NavigationUtility.NextNavigationHistory();
            if (n != null)
            {
                n.Navigator.NavigateTo(n);
            }
        }

        #region "Right Menu"
        /// <summary>
        /// The Back item is collapsed first and shown again only when navigation history exists, so
        /// it never stays visible after the history is gone.
        /// </summary>
        private void CanvasMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            _navigationBack.Visibility = Visibility.Collapsed;
            if (NavigationUtility.HasNavigationHistory)
            {
                _navigationBack.Visibility = Visibility.Visible;
            }
        }
        #endregion
    }
}
