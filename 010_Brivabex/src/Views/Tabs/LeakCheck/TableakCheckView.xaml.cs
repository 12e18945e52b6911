using System.Windows;
using System.Windows.Controls;

namespace Brivabex.Views.Tabs.LeakCheck
{
    /// <summary>
    /// TabLeakCheck the Sequence View
    /// </summary>
    public partial class TabLeakCheckView : UserControl
    {
        /// <summary>
        /// Only loads the XAML markup. No logic lives in this code-behind.
        /// </summary>
        public TabLeakCheckView()
        {
            InitializeComponent();
        }
    }
}
