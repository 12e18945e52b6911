/*
 * Code-behind for the calibration tab control, which only loads its markup.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.E7650Calibration.Views
{
    public partial class TabE7650CalibrationView : UserControl
    {
        public TabE7650CalibrationView()
        {
            InitializeComponent();
        }
    }
}
