/*
 * Code-behind for a WPF user control; its constructor only loads the control's XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.ApplicationStatus.Views
{
    /// <summary>
    /// Interaction logic for ApplicationStatusView.xaml
    /// </summary>
    public partial class ApplicationStatusView : UserControl
    {
        public ApplicationStatusView()
        {
            InitializeComponent();
        }

        
    }
}
