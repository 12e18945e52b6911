/*
 * A WPF style selector whose SelectStyle returns DefaultStyle for every item and container,
 * whatever their content or type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Brivabex.Modules.Diagnostics.Views
{
    public class BackGroundStyles : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
            => this.DefaultStyle;
        public Style FailStyle { get; set; }
        public Style PassStyle { get; set; }
        public Style WarningStyle { get; set; }
        public Style DefaultStyle { get; set; }
    }
}
