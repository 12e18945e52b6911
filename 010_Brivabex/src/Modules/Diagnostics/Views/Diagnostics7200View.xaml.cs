/*
 * Code-behind for a user control that only loads its XAML; it holds no logic or state of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Brivabex.Modules.Diagnostics.Views
{
    /// <summary>
    /// Interaction logic for Diagnostics7200View.xaml
    /// </summary>
    public partial class Diagnostics7200View : UserControl
    {
        public Diagnostics7200View()
        {
            this.InitializeComponent();
        }
    }
}
