using System.Windows.Controls;

namespace Ixrano.Sdp.Product.UI
{
	/// <summary>
	/// Interaction logic for CompositePropertyView.xaml
	/// </summary>
	public partial class CompositePropertyView : UserControl
	{
		/// <summary>
		/// The XAML holds only an empty Grid, so this view shows nothing on its own.
		/// </summary>
		public CompositePropertyView()
		{
			this.InitializeComponent();
		}
	}
}
