/*
 * User control that loads its markup and exposes a bool dependency property,
 * IsSPRConsoleCommandsPopupOpen, that a parent can set or bind.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Diagnostics
{
    public partial class SPRConsoleCommandsPopUpView : UserControl
    {
        public SPRConsoleCommandsPopUpView()
        {
            this.InitializeComponent();
        }

        public bool IsSPRConsoleCommandsPopupOpen
        {
            get { return (bool)this.GetValue(IsSPRConsoleCommandsPopupOpenProperty); }
            set { this.SetValue(IsSPRConsoleCommandsPopupOpenProperty, value); }
        }

        /// <summary>
        /// Defaults to false; the wrapper property only calls GetValue/SetValue, so code added to
        /// it would be skipped when bindings or styles set the value directly.
        /// </summary>
        public static readonly DependencyProperty IsSPRConsoleCommandsPopupOpenProperty = DependencyProperty.Register("IsSPRConsoleCommandsPopupOpen", typeof(bool), typeof(SPRConsoleCommandsPopUpView), new PropertyMetadata(false));
    }
}
