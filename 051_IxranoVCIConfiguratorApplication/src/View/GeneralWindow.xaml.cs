using System.Windows;
using System.Windows.Data;

namespace Ixrano.VCIConfigurator.Application.View
{
    /// <summary>
    /// Shows a view model as its Content, drawn by the view model's DataTemplate. The dialog closes
    /// with the view model's Success once that is set.
    /// </summary>
    public partial class GeneralWindow : Window
    {
        public static readonly DependencyProperty SuccessProperty =
            DependencyProperty.Register("Success", typeof(bool?), typeof(GeneralWindow), new PropertyMetadata(null, SuccessChanged));

        public GeneralWindow()
        {
            InitializeComponent();
            SetBinding(SuccessProperty, new Binding("Content.Success") { RelativeSource = RelativeSource.Self });
        }

        public bool? Success
        {
            get { return (bool?)GetValue(SuccessProperty); }
            set { SetValue(SuccessProperty, value); }
        }

        private static void SuccessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = (GeneralWindow)d;
            if (e.NewValue != null && window.IsVisible)
            {
                window.DialogResult = (bool?)e.NewValue;
            }
        }
    }
}
