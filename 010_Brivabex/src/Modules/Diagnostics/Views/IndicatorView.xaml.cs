/*
 * Code-behind for a WPF user control; all layout and bindings come from its XAML, loaded by
 * InitializeComponent in the constructor.
 */
using System.Windows.Controls;
using Brivabex.Modules.Diagnostics.ViewModels;
using Telerik.Windows.Data;

namespace Brivabex.Modules.Diagnostics.Views
{
    /// <summary>
    /// Interaction logic for IndicatorView.xaml
    /// </summary>
    public partial class IndicatorView : UserControl
    {
        public IndicatorView()
        {
            InitializeComponent();
        }
    }
}
