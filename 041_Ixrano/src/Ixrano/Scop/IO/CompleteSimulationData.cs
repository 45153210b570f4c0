namespace Ixrano.Scop.IO
{
	public struct CompleteSimulationData
	{
		public string vehicleType;

		public PowerTrainSelection_str powerTrainSelection;

		public ExternalSelection_str externalSelection;

		public ConfigSettings_str configSettings;

		public override bool Equals(object obj)
		{
			// The cast throws on another type. vehicleType must be non-null.
			CompleteSimulationData completeSimulationData = (CompleteSimulationData)obj;
			bool num = completeSimulationData.powerTrainSelection.Equals(powerTrainSelection);
			bool num2 = completeSimulationData.externalSelection.Equals(externalSelection);
			bool num3 = completeSimulationData.configSettings.Equals(configSettings);
			bool value = vehicleType.Equals(completeSimulationData.vehicleType);
			// All four parts are evaluated before they are combined, so there is no short-circuit
			// between the sub-comparisons.
			return num2 && num && num3 && value;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
