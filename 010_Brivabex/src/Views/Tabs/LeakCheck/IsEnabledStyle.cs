/*
 * This WPF style selector picks the style for a row. A SequenceItemBase whose IsEnabled is not
 * true gets IsNotEnabled, and every other item, including null, gets IsEnabled.
 */
using Belrador.Common.Modules.Sequence.Models;
using System.Windows;
using System.Windows.Controls;

namespace Brivabex.Views.Tabs.LeakCheck
{
    public class IsEnabledStyle : StyleSelector
    {
        public Style IsEnabled { get; set; }
        public Style IsNotEnabled { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            if(item is SequenceItemBase)
            {
                SequenceItemBase leakcheckmodel = (SequenceItemBase)item;
                // Any value of IsEnabled other than true leads to the IsNotEnabled style.
                if (leakcheckmodel.IsEnabled == true)
                {
                    return IsEnabled;
                }
                else
                {
                    return IsNotEnabled;
                }
            }
            else
            {
                return IsEnabled;
            }
        }
    }
}
