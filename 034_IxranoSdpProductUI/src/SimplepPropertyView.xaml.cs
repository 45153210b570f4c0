using System.Windows.Controls;

namespace Ixrano.Sdp.Product.UI
{
	/// <summary>
	/// Interaction logic for SimplepPropertyView.xaml
	/// </summary>
	public partial class SimplePropertyView : UserControl
	{
		/// <summary>
		/// The XAML holds only an empty Grid, so this view shows nothing on its own.
		/// </summary>
		public SimplePropertyView()
		{
			this.InitializeComponent();
		}
	}
}
