/*
 * Code-behind for a WPF user control that only calls InitializeComponent to build its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using Brivabex.Modules.Diagnostics.ViewModels;

namespace Brivabex.Modules.Diagnostics.Views
{
    public partial class DiagnosticsView : UserControl
    {
        public DiagnosticsView()
        {
            InitializeComponent();
        }
    }
}
