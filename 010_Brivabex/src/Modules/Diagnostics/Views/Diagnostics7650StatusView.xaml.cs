/*
 * Code-behind for a WPF user control; the constructor only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.Diagnostics.Views
{
    /// <summary>
    /// Interaction logic for Diagnostics7650StatusView.xaml
    /// </summary>
    public partial class Diagnostics7650StatusView : UserControl
    {
        public Diagnostics7650StatusView()
        {
            InitializeComponent();
        }
    }
}
