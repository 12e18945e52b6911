/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent, so its
 * layout and bindings all come from the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Brivabex.Modules.Diagnostics.ViewModels;
using VerticalAlignment = System.Windows.VerticalAlignment;

namespace Brivabex.Modules.Diagnostics.Views
{
    /// <summary>
    /// Interaction logic for ValvesView.xaml
    /// </summary>
    public partial class ValvesView : UserControl
    {
        public ValvesView()
        {
            InitializeComponent();
        }
    }
}
