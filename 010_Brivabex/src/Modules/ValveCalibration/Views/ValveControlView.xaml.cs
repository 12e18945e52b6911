/*
 * Code-behind for the valve control view, whose constructor only builds the control from its XAML.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.ValveCalibration.Views
{
    public partial class ValveControlView : UserControl
    {
        public ValveControlView()
        {
            InitializeComponent();
        }
    }
}
