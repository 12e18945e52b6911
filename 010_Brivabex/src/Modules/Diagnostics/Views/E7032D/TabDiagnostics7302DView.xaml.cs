/*
 * Code-behind that only loads the matching XAML through InitializeComponent; it adds no
 * properties, handlers or state.
 */
using System.Windows;
using System.Windows.Controls;

namespace Brivabex.Modules.Diagnostics.Views.E7032D
{
    /// <summary>
    /// Interaction logic for TabDiagnostics7302DView.xaml
    /// </summary>
    public partial class TabDiagnostics7302DView : UserControl
    {
        public TabDiagnostics7302DView()
        {
            this.InitializeComponent();
        }

    }
}
