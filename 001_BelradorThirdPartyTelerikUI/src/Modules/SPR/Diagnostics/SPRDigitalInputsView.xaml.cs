/*
 * User control with no behaviour in code; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Diagnostics
{
    public partial class SPRDigitalInputsView : UserControl
    {
        public SPRDigitalInputsView()
        {
            this.InitializeComponent();
        }        
    }
}
