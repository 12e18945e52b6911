using System.Windows.Controls;

namespace Brivabex.Modules.FlowRate.Views
{
    /// <summary>
    /// Interaction logic for DiagnosticsView.xaml
    /// </summary>
    public partial class DiagnosticsView : UserControl
    {
        /// <summary>
        /// The code-behind only loads the XAML, which holds three numeric inputs.
        /// </summary>
        public DiagnosticsView()
        {
            InitializeComponent();
        }
    }
}
