/*
 * Code-behind for a WPF user control; the constructor only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;
using Brivabex.Modules.Diagnostics.ViewModels;

namespace Brivabex.Modules.Diagnostics.Views
{
    /// <summary>
    /// Interaction logic for HeatersView.xaml
    /// </summary>
    public partial class HeatersView : UserControl
    {
        public HeatersView()
        {
            InitializeComponent();
        }
    }
}
