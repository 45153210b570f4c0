/*
 * Bundles one complete simulation input (vehicle type, powertrain, external conditions and
 * configuration) so that whole inputs can be compared through each part's own Equals.
 */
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
			// obj must be a boxed CompleteSimulationData, because unboxing null or another type
			// throws; vehicleType on this instance must be non-null because Equals is called on
			// it.
			CompleteSimulationData completeSimulationData = (CompleteSimulationData)obj;
			bool powerTrainSelectionEqual = completeSimulationData.powerTrainSelection.Equals(powerTrainSelection);
			bool externalSelectionEqual = completeSimulationData.externalSelection.Equals(externalSelection);
			bool configSettingsEqual = completeSimulationData.configSettings.Equals(configSettings);
			bool vehicleTypeEqual = vehicleType.Equals(completeSimulationData.vehicleType);
			return externalSelectionEqual && powerTrainSelectionEqual && configSettingsEqual && vehicleTypeEqual;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
