/*
 * Code-behind for a tab view control; its constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
#region Using Directives

using System.Windows.Controls;

using Brivabex.Modules.Temperatures.Models;

#endregion

namespace Brivabex.Modules.Temperatures.Views
{
    public partial class TabTemperatureView : UserControl
    {
        public TabTemperatureView()
        {
            InitializeComponent();
        }
    }
}
