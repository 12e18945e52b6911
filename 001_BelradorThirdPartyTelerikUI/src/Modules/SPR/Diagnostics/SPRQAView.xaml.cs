/*
 * User control that loads its markup and sets the toggle named clampCodeReferencePopUpToggle to
 * unchecked whenever this MouseLeave handler runs.
 */
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows.Input;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Diagnostics
{
    public partial class SPRQAView : UserControl
    {
        public SPRQAView()
        {
            this.InitializeComponent();
        }

        private void clampCodeReferencePopupToggle_MouseLeave(object sender, MouseEventArgs e)
        {
            clampCodeReferencePopUpToggle.IsChecked = false;
        }
    }
}
