namespace Se.Ixrano.Scop.ScopCommon
{
    /// <summary>
    /// Used in order to store the data of the road simulation. Each itteration step a object of this class is added to the list of steps.
    /// </summary>
    public struct RoadSimulationData
    {
        public double engineTorque;
        public double engineRpm;
        public double fuelConsumption;
        public double adBlueConsumption;
        public double time;
        public double distance;
        public double velocity;
    }
}
