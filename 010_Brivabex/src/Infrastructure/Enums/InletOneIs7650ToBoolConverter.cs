/*
 * WPF value converter that turns an InletTypes value into true when it is the 7650 inlet and false
 * otherwise. Any other input yields Binding.DoNothing, so the bound target keeps its value. An
 * exception during conversion is logged, traced and also yields Binding.DoNothing. ConvertBack
 * throws, so the binding can only be one-way.
 */
using Belrador.Logging;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Extensions;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Brivabex.Infrastructure.Enums
{
    public class InletOneIs7650ToBoolConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is InletTypes)
            {
                try
                {
                    InletTypes inletOneItem = (InletTypes)value;

                    return inletOneItem.Is7650();
                }
                catch (System.Exception exception)
                {
                    DebugLog.WriteToLog(Paths.Current.Logs, exception, "");
                    System.Diagnostics.Trace.WriteLine(exception.Message);
                }
            }
            return System.Windows.Data.Binding.DoNothing;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }

}
