/*
 * Shows one operational data variable as a chart in a window. The constructor stores the variable
 * and builds the viewer. Three-dimensional data gets a matrix view, and two-dimensional data gets
 * a vector view. A null variable leaves the content area empty.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Interaction logic for OperationalDataChartWindow.xaml
    /// </summary>
    public partial class OperationalDataChartWindow : Window
    {
        private IOperationalDataVariable Variable { get; set; }

        public OperationalDataChartWindow(IOperationalDataVariable variable)
        {
            Variable = variable;
            _closeButton = new Button{ Content = UIResources.Get<string>("UserFramework", "OkButtonText")};

            InitializeComponent();

            InitializeChartViewer();
        }

        public void InitializeChartViewer()
        {
            if(Variable == null)
            {
                return;
            }

            List<ObservableCollection<string>> axis = new List<ObservableCollection<string>>();
            ObservableCollection<string> axisUnit = new ObservableCollection<string>();

            // Axis i contributes its breakpoint list and its unit at index i of the two parallel
            // collections.
            for (int i = 0; i < Variable.NumberOfBreakpointAxes; i++)
            {
                axis.Add(Variable.GetAxisBreakpoints(i));
                axisUnit.Add(Variable.GetAxisUnit(i));
            }

            object chart = null;

            if (Variable.Dimension == 3)
            {
                 chart = new MatrixViewer(Variable.NamePresentation,axis, axisUnit,Variable.Samples, Variable.SampleUnit);
            }
            else if (Variable.Dimension == 2)
            {
                // Only the first axis unit is passed, so a two-dimensional variable needs at least
                // one breakpoint axis or axisUnit[0] throws.
                chart = new VectorViewer(Variable.NamePresentation, axis, axisUnit[0], Variable.Samples, Variable.SampleUnit);
            }

            // For any other dimension the chart stays null and the content area shows nothing.
            _chartViewContent.Content = chart;
        }

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // The sender is the window itself, since this handler is attached to its Loaded event.
            WindowHelper.RemoveSystemMenu(sender as Window);
        }
    }
}
