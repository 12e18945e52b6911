/*
 * User control that loads its markup and, on mouse leave, calls CommitEdit on a Telerik
 * RadGridView, so a cell still in edit mode is committed once the pointer moves away.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using System.Windows.Input;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Configuration
{
    public partial class SPRModuleConfigurationView : UserControl
    {
        public SPRModuleConfigurationView()
        {
            this.InitializeComponent();
        }      

        void RadGridViewFixedPositions_MouseLeave(object sender, MouseEventArgs e)
        {
            RadGridViewFixedPositions.CommitEdit();
        }

        void RadGridViewSequence_MouseLeave(object sender, MouseEventArgs e)
        {
            RadGridViewModules.CommitEdit();
        }

    }
}
