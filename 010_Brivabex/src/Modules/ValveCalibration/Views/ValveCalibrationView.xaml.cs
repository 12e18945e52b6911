/*
 * Code-behind for the valve calibration view; construction just runs InitializeComponent to build
 * the control from its XAML.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Brivabex.Modules.ValveCalibration.Views
{
    public partial class ValveCalibrationView : UserControl
    {
        public ValveCalibrationView()
        {
            InitializeComponent();
        }
    }
}
