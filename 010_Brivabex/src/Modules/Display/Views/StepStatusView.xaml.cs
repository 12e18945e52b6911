using System.Windows.Controls;

namespace Brivabex.Modules.Display.Views
{
    /// <summary>
    /// Interaction logic for StepStatusView.xaml
    /// </summary>
    public partial class StepStatusView : UserControl
    {
        public StepStatusView()
        {
            // InitializeComponent loads the XAML markup; this view has no other code-behind logic.
            InitializeComponent();
        }
    }
}
