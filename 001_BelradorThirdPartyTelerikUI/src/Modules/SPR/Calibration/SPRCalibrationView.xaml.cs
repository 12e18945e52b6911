/*
 * User control without logic of its own; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Calibration
{
    public partial class SPRCalibrationView : UserControl
    {
        public SPRCalibrationView()
        {
            this.InitializeComponent();
        }
    }
}
