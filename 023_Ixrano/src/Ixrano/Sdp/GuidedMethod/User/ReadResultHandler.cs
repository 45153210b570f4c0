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

        public ReadResultHandler(GuidedMethodModelWrapper model)
        {
            Model = model;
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
