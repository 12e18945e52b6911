/*
 * Code-behind for the C2 flows and volumes tab; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.Methods.Views.C2
{
    /// <summary>
    /// Interaction logic for TabC2FlowsVolumesView.xaml
    /// </summary>
    public partial class TabC2FlowsVolumesView : UserControl
    {
        public TabC2FlowsVolumesView()
        {
            InitializeComponent();
        }
    }
}
