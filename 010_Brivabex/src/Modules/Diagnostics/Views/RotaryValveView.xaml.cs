/*
 * Code-behind for a WPF user control; the constructor only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;
using Brivabex.Modules.Diagnostics.ViewModels;

namespace Brivabex.Modules.Diagnostics.Views
{
    /// <summary>
    /// Interaction logic for RotaryValveView.xaml
    /// </summary>
    public partial class RotaryValveView : UserControl
    {
        public RotaryValveView()
        {
            InitializeComponent();
        }
    }
}
