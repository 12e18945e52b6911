/*
 * Code-behind for the 7200 calibration tab; it only loads its XAML-defined components.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.UnicardCalibration.Views
{
    public partial class TabUniCal7200View : UserControl
    {
        public TabUniCal7200View()
        {
            InitializeComponent();
        }
    }
}
