/*
 * User control without code-behind logic; construction just loads the markup defined for it.
 */
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Calibration
{

    public partial class SPRModuleCalibrationDiagram : UserControl
    {
        public SPRModuleCalibrationDiagram()
        {
            this.InitializeComponent();
        }
    }
}
