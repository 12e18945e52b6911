using System.Windows.Controls;

namespace Brivabex.Modules.Display.Views.CtsC2
{
    /// <summary>
    /// Interaction logic for CtsC2DisplayView.xaml
    /// </summary>
    public partial class CtsC2DisplayView : UserControl
    {
        public CtsC2DisplayView()
        {
            // InitializeComponent loads the XAML markup; this view has no other code-behind logic.
            InitializeComponent();
        }
    }
}
