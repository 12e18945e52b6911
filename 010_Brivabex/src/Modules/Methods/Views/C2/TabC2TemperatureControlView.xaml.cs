/*
 * Code-behind for the C2 temperature control tab; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.Methods.Views.C2
{
    /// <summary>
    /// Interaction logic for TabC2TemperatureControlView.xaml
    /// </summary>
    public partial class TabC2TemperatureControlView : UserControl
    {
        public TabC2TemperatureControlView()
        {
            InitializeComponent();
        }
    }
}
