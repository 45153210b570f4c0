/*
 * Shows one operational data variable as a chart in a dialog: the stored variable's axes and
 * samples feed a matrix or vector viewer that is placed in the window's content area. The OK
 * button closes the window, and on load its system menu is removed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public partial class OperationalDataChartWindow : Window
    {
        public OperationalDataChartWindow(IOperationalDataVariable variable)
        {
            Variable = variable;
            _closeButton = new Button { Content = UIResources.Get<string>("UserFramework", "OkButtonText")};
            // InitializeChartViewer must run after InitializeComponent, which creates the
            // _chartViewContent element the viewer is placed in.
            InitializeComponent();
            InitializeChartViewer();
        }

        private ChartViewer ChartViewer { get; set; }

        private IOperationalDataVariable Variable { get; set; }

        public void InitializeChartViewer()
        {
            if (Variable == null)
            {
                return;
            }

            List<ObservableCollection<string>> axisValues = new List<ObservableCollection<string>>();

            ObservableCollection<string> axisUnits = new ObservableCollection<string>();

            UserControl view = null;

            for (int index = 0; index < Variable.NumberOfBreakpointAxes; index++)
            {
               axisValues.Add(Variable.GetAxisBreakpoints(index));
               axisUnits.Add(Variable.GetAxisUnit(index));
            }


            // Dimension 3 gets a matrix viewer with all axis units; dimension 2 gets a vector
            // viewer with only the first unit, which needs at least one axis. Any other dimension
            // leaves view null and clears the content.
            if (Variable.Dimension == 3)
            {
                view = new MatrixViewer(Variable.NamePresentation, axisValues, axisUnits, Variable.Samples, Variable.SampleUnit);
            }
            else if (Variable.Dimension == 2)
            {
                view = new VectorViewer(Variable.NamePresentation, axisValues, axisUnits[0], Variable.Samples, Variable.SampleUnit);
            }

            _chartViewContent.Content = view;
        }

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            WindowHelper.RemoveSystemMenu(sender as Window);
        }
    }
}
