/*
 * Code-behind for the tab valve control view; its constructor only loads the XAML markup through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.ValveCalibration.Views
{
    public partial class TabValveControlView : UserControl
    {
        public TabValveControlView()
        {
            InitializeComponent();
        }
    }
}
