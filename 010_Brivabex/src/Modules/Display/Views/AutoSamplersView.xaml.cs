using System.Windows.Controls;

namespace Brivabex.Modules.Display.Views
{
    /// <summary>
    /// Interaction logic for AutoSamplersView.xaml
    /// </summary>
    public partial class AutoSamplersView : UserControl
    {
        public AutoSamplersView()
        {
            // InitializeComponent loads the XAML markup; this view has no other code-behind logic.
            InitializeComponent();
        }
    }
}
