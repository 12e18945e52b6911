using System.Windows.Controls;

namespace Brivabex.Modules.Methods.Views.C2
{
    /// <summary>
    /// Interaction logic for TabC2EventsView.xaml
    /// </summary>
    public partial class TabC2EventsView : UserControl
    {
        /// <summary>
        /// Builds the layout declared in the XAML; the view has no code-behind logic.
        /// </summary>
        public TabC2EventsView()
        {
            InitializeComponent();
        }
    }
}
