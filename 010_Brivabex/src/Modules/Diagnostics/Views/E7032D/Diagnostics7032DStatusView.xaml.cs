/*
 * Code-behind that only loads the matching XAML through InitializeComponent, adding no properties,
 * handlers or state of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Brivabex.Modules.Diagnostics.Views.E7032D
{
    /// <summary>
    /// Interaction logic for Diagnostics7032DStatusView.xaml
    /// </summary>
    public partial class Diagnostics7032DStatusView : UserControl
    {
        public Diagnostics7032DStatusView()
        {
            this.InitializeComponent();
        }
    }
}
