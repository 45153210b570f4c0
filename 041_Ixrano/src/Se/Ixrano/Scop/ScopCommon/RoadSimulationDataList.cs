using System.Collections.Generic;

namespace Se.Ixrano.Scop.ScopCommon
{
    /// <summary>
    /// The way it is implemented now it indicates the struct of a html file.
    /// </summary>
    public class RoadSimulationDataList
    {
        /// <summary>
        /// Each list holds the rows of one simulation phase; all start empty, never null.
        /// </summary>
        public List<RoadSimulationData> roadSimulation = new List<RoadSimulationData>();
        public List<RoadSimulationData> accelleration = new List<RoadSimulationData>();
        public List<RoadSimulationData> retardation = new List<RoadSimulationData>();
        public List<RoadSimulationData> flatRoadToRemove = new List<RoadSimulationData>();
        public List<RoadSimulationData> idle = new List<RoadSimulationData>();
        public List<RoadSimulationData> stopTime = new List<RoadSimulationData>();

    }
}
