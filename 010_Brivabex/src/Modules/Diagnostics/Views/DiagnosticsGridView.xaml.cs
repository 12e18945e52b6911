/*
 * Code-behind for a WPF user control; the constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.Diagnostics.Views
{
    /// <summary>
    /// Interaction logic for DiagnosticsGridView.xaml
    /// </summary>
    public partial class DiagnosticsGridView : UserControl
    {
        public DiagnosticsGridView()
        {
            InitializeComponent();
        }
    }
}
