using System.Windows.Controls;

namespace Brivabex.Modules.FlowRate.Views
{
    /// <summary>
    /// Interaction logic for DisplayView.xaml
    /// </summary>
    public partial class DisplayView : UserControl
    {
        /// <summary>
        /// The view has no code-behind logic, and its XAML is an empty grid.
        /// </summary>
        public DisplayView()
        {
            InitializeComponent();
        }
    }
}
