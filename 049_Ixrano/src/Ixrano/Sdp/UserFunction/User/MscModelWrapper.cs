using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using Ixrano.Sdp.NavigationFramework;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.UserFunction.User
{
    /// <summary>
    /// Model wrapper of the message sequence chart view. ShowMsc has the native MscModel build the
    /// chart of a scenario; the model hands the chart's instances (with their order) and shapes
    /// to this wrapper, which the view reads through getInstances and getShapes.
    /// </summary>
    public class MscModelWrapper : ModelWrapper
    {
        private readonly List<KeyValuePair<int, string>> _instances = new List<KeyValuePair<int, string>>();

        private readonly ArrayList _shapes = new ArrayList();

        /// <summary>
        /// Builds the chart of the named scenario; false when the scenario gives no chart.
        /// </summary>
        public unsafe bool ShowMsc(string scenario)
        {
            ClearChart();
            return Module1.ShowMscScenario((uf.usr.MscModel*)_receiver, scenario) && _instances.Count > 0;
        }

        /// <summary>
        /// The instance names from left to right: by ascending order, equal orders as handed over.
        /// The list is a copy, the view clears its own.
        /// </summary>
        public ArrayList getInstances()
        {
            List<KeyValuePair<int, string>> sorted = new List<KeyValuePair<int, string>>(_instances);
            ArrayList names = new ArrayList();
            // A stable insertion sort keeps instances of equal order in the order they came.
            for (int i = 1; i < sorted.Count; i++)
            {
                KeyValuePair<int, string> item = sorted[i];
                int j = i - 1;
                while (j >= 0 && sorted[j].Key > item.Key)
                {
                    sorted[j + 1] = sorted[j];
                    j--;
                }
                sorted[j + 1] = item;
            }
            foreach (KeyValuePair<int, string> instance in sorted)
            {
                names.Add(instance.Value);
            }
            return names;
        }

        /// <summary>
        /// The shapes of the chart as a copy, which the view sorts by time id.
        /// </summary>
        public ArrayList getShapes()
        {
            return new ArrayList(_shapes);
        }

        /// <summary>
        /// The navigation service of the scenarios: the functional diagram selects a scenario of
        /// its use case by name, and the chart then shows it.
        /// </summary>
        public const string ScenarioService = "UserFunction.Scenario";

        /// <summary>
        /// The menu of an instance label: one item for each chart the chart refers to with a
        /// reference spanning the instance; empty when the instance takes part in none.
        /// </summary>
        public ContextMenu GetMenu(string instanceName)
        {
            ContextMenu menu = new ContextMenu();
            foreach (object shape in _shapes)
            {
                SequenceReferenceData reference = shape as SequenceReferenceData;
                if (reference != null && (reference.InstNames.Contains(instanceName) || reference.InstNames.Contains("all")))
                {
                    AddReferenceItem(menu, reference);
                }
            }
            return menu;
        }

        /// <summary>
        /// The menu of a reference box: one item for each chart the chart refers to.
        /// </summary>
        public ContextMenu GetSeqItemRefMenu()
        {
            ContextMenu menu = new ContextMenu();
            foreach (object shape in _shapes)
            {
                SequenceReferenceData reference = shape as SequenceReferenceData;
                if (reference != null)
                {
                    AddReferenceItem(menu, reference);
                }
            }
            return menu;
        }

        /// <summary>
        /// An item that navigates to the referred chart's scenario, once per name.
        /// </summary>
        private static unsafe void AddReferenceItem(ContextMenu menu, SequenceReferenceData reference)
        {
            foreach (MenuItem existing in menu.Items)
            {
                if ((string)existing.Header == reference.Name)
                {
                    return;
                }
            }
            INavigation navigation = new Navigation(reference.Name, ScenarioService, reference.Name, null);
            navigation.Navigator = new Navigator(null);
            MenuItem item = new MenuItem();
            item.Header = reference.Name;
            item.Tag = navigation;
            item.Click += (sender, e) => navigation.Navigator.NavigateTo(navigation);
            menu.Items.Add(item);
        }

        /// <summary>
        /// The folder the chart images are saved to for printing, ending in a separator.
        /// </summary>
        public string GetTemporaryFolderPath()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// ClearChart, AddInstance and AddShape are how the native model hands over a chart.
        /// </summary>
        public void ClearChart()
        {
            _instances.Clear();
            _shapes.Clear();
        }

        public void AddInstance(string name, int order)
        {
            _instances.Add(new KeyValuePair<int, string>(order, name));
        }

        public void AddShape(MscShape shape)
        {
            _shapes.Add(shape);
        }
    }
}
