/*
 * User control without logic of its own; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Diagnostics
{
    public partial class SPRDigitalOutsView : UserControl
    {
        public SPRDigitalOutsView()
        {
            this.InitializeComponent();
        }
    }
}
