/*
 * Holds one summary row: a property id, its display text and whether it changed.
 */
namespace Ixrano.VCIConfigurator.Application.ViewModel {
    public class VCIConfigurationProperty
    {
        public string PropertyId { get; set; }
        public string PropertyValue { get; set; }
        /// <summary>
        /// True if old != new
        /// </summary>
        public bool PropertyChanged { get; set; }

    }
}
