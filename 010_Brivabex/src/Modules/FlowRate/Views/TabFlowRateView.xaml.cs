/*
 * Code-behind for the flow-rate tab; the constructor only calls InitializeComponent.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.FlowRate.Views
{
    public partial class TabFlowRateView : UserControl
    {
        public TabFlowRateView()
        {
            InitializeComponent();
        }
    }
}
