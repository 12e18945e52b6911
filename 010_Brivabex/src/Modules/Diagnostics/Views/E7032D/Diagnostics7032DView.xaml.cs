/*
 * Code-behind that only loads its XAML through InitializeComponent and adds nothing else.
 */
using System.Windows;
using System.Windows.Controls;

namespace Brivabex.Modules.Diagnostics.Views.E7032D
{
    public partial class Diagnostics7032DView : UserControl
    {
        public Diagnostics7032DView()
        {
            this.InitializeComponent();
        }
    }
}
