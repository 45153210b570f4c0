using System;
using System.Collections.Generic;
using System.IO;

namespace Ixrano.Sdp.GuidedMethod.User
{
    /// <summary>
    /// The read results of a step, shown as a chart: either one serie per result or one sorted
    /// result with a serie per group.
    /// </summary>
    public class ReadResultHandler : IDisposable
    {
        private readonly List<ReadResult> _readResults = new List<ReadResult>();

        public event EventHandler<ReadResultEventArgs> ReadResultUpdated;
        public event EventHandler<ReadResultEventArgs> SaveDiagram;

        /// <summary>
        /// Takes the diagram type and the sorted read result of the model's current step: its
        /// service, and per group its index and label.
        /// </summary>
        public unsafe ReadResultHandler(GuidedMethodModelWrapper model)
        {
            Model = model;
            if (model.CurrentStep == null)
            {
                return;
            }
            DiagramType = Module1.StepContent_GetText(model.CurrentStep, Module1.StepText.DiagramType);
            GuidedMethods.Entities.SortedReadResult* sorted = Module1.GetSortedResult(model.CurrentStep);
            if (sorted == null)
            {
                return;
            }
            ReadResult result = new ReadResult(Module1.ResolveSpecificService(Module1.SortedReadResult_GetService(sorted)));
            Dictionary<int, string> labels = Module1.GetSortedLabels(sorted);
            foreach (int group in Module1.GetSortedGroups(sorted).Keys)
            {
                result.GroupByIndexList[group] = result.GroupByIndexList.Count;
                string label;
                result.NamePresentationList[group] = labels.TryGetValue(group, out label) ? label : group.ToString();
            }
            SortedReadResult = result;
        }

        public GuidedMethodModelWrapper Model { get; private set; }

        /// <summary>"Stacked" or a line diagram.</summary>
        public string DiagramType { get; set; }

        public List<ReadResult> ReadResults
        {
            get { return _readResults; }
        }

        public ReadResult SortedReadResult { get; set; }

        public bool ReadResultsIsEmpty
        {
            get { return _readResults.Count == 0; }
        }

        public bool SortedReadResultIsEmpty
        {
            get { return SortedReadResult == null; }
        }

        public bool IsEmpty
        {
            get { return ReadResultsIsEmpty && SortedReadResultIsEmpty; }
        }

        /// <summary>
        /// A result got a new value.
        /// </summary>
        public void Update(ReadResult result)
        {
            EventHandler<ReadResultEventArgs> handler = ReadResultUpdated;
            if (handler != null)
            {
                handler(this, new ReadResultEventArgs(result, null));
            }
        }

        /// <summary>
        /// Asks the view to save the chart to a new file in the temporary folder.
        /// </summary>
        public void SaveToPdfFile()
        {
            EventHandler<ReadResultEventArgs> handler = SaveDiagram;
            if (handler != null)
            {
                string path = Path.Combine(Path.GetTempPath(), "GuidedMethod_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png");
                handler(this, new ReadResultEventArgs(null, path));
            }
        }

        public void Dispose()
        {
            ReadResultUpdated = null;
            SaveDiagram = null;
        }
    }
}
