using System.Windows;

namespace Ixrano.VCIConfigurator.Application.View
{
    /// <summary>
    /// False maps to Hidden, not Collapsed, so hidden controls still keep their layout space.
    /// </summary>
    public sealed class BoolToVisibilityConverter : BoolToVisibilityConverter<Visibility>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BoolToVisibilityConverter"/> class.
        /// </summary>
        public BoolToVisibilityConverter() : base(Visibility.Visible, Visibility.Hidden) { }
    }
}
