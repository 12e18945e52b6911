using System.Windows.Controls;

namespace Brivabex.Modules.Diagnostics.Views
{
    /// <summary>
    /// Interaction logic for TabDiagnosticsView.xaml
    /// </summary>
    public partial class TabDiagnosticsView : UserControl
    {
        /// <summary>
        /// Only loads the XAML, which holds all content and bindings.
        /// </summary>
        public TabDiagnosticsView()
        {
            InitializeComponent();
        }
    }
}
