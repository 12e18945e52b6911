using System.Windows.Controls;

namespace Brivabex.Modules.FlowRate.Views
{
    /// <summary>
    /// Interaction logic for FlowRateDisplayView.xaml
    /// </summary>
    public partial class FlowRateDisplayView : UserControl
    {
        /// <summary>
        /// The view has no code-behind logic, and its XAML is an empty grid.
        /// </summary>
        public FlowRateDisplayView()
        {
            InitializeComponent();
        }
    }
}
