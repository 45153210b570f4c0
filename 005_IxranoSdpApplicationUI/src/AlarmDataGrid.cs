/*
 * Code-behind for a user control whose content is defined in XAML; the constructor only loads that
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.Application.User;
using Ixrano.Sdp.Authorizer.Facade;
namespace Ixrano.Sdp.Application.UI
{
    /// <summary>
    /// Interaction logic for AlarmDataGrid.xaml
    /// </summary>
    public partial class AlarmDataGrid : UserControl
    {
        public AlarmDataGrid()
        {
            InitializeComponent();
        }
    }
}
