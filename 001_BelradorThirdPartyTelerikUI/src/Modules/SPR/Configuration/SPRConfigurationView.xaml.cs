/*
 * User control without logic of its own; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Configuration
{
    public partial class SPRConfigurationView : UserControl
    {
        public SPRConfigurationView()
        {
            this.InitializeComponent();
        }
    }
}
