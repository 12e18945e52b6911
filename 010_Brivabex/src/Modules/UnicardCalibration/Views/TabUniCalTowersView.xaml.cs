/*
 * Code-behind for the towers calibration tab; it only loads its XAML-defined components.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.UnicardCalibration.Views
{
    public partial class TabUniCalTowersView : UserControl
    {
        public TabUniCalTowersView()
        {
            InitializeComponent();
        }
    }
}
