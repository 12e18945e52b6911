using System.Windows.Controls;

namespace Brivabex.Modules.Display.Views
{
    /// <summary>
    /// Interaction logic for CtsDisplayView.xaml
    /// </summary>
    public partial class CtsDisplayView : UserControl
    {
        public CtsDisplayView()
        {
            // InitializeComponent loads the XAML markup; this view has no other code-behind logic.
            InitializeComponent();
        }
    }
}
