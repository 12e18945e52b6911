using System.Windows.Controls;

namespace Brivabex.Modules.Display.Views
{
    /// <summary>
    /// Interaction logic for CtdMptDisplayView.xaml
    /// </summary>
    public partial class CtdMptDisplayView : UserControl
    {
        public CtdMptDisplayView()
        {
            // InitializeComponent loads the XAML markup; this view has no other code-behind logic.
            InitializeComponent();
        }
    }
}
