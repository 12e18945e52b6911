/*
 * Code-behind that only loads the matching XAML through InitializeComponent; the control defines
 * no properties or logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Brivabex.Modules.Diagnostics.Views
{
    /// <summary>
    /// Interaction logic for DiagnosticsVertical7650View.xaml
    /// </summary>
    public partial class DiagnosticsVertical7650View : UserControl
    {
        public DiagnosticsVertical7650View()
        {
            this.InitializeComponent();
        }
    }
}
