using System.Windows.Controls;

namespace Brivabex.Views.Tabs.LeakCheck
{
    /// <summary>
    /// LeakCheck the Sequence View
    /// </summary>
    public partial class LeakCheckParametersView : UserControl
    {
        /// <summary>
        /// Only loads the XAML markup. No logic lives in this code-behind.
        /// </summary>
        public LeakCheckParametersView()
        {
            InitializeComponent();
        }
    }
}
