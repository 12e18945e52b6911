/*
 * WPF value converter that gives false when an InletTypes value is 7032 or 7032D and true for
 * every other inlet type, using the rotary checks in InletTypesExtensions. Input that is not
 * InletTypes, or a caught and logged exception, returns Binding.DoNothing and leaves the target
 * unchanged.
 */
using Belrador.Logging;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using System.Windows.Data;

namespace Brivabex.Infrastructure.Enums
{
    public class InletOneNot7032ToBoolConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is InletTypes)
            {
                try
                {
                    InletTypes inletOneItem = (InletTypes)value;

                    return inletOneItem.Is7032() || inletOneItem.Is7032D() ? false : true;
                }
                catch (System.Exception exception)
                {
                    DebugLog.WriteToLog(Paths.Current.Logs, exception, "");
                    System.Diagnostics.Trace.WriteLine(exception.Message);
                }
            }
            return Binding.DoNothing;
        }

        /// <summary>
        /// Throws, so only one-way bindings can use this converter.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }

}
