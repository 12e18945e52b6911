/*
 * One-way binding converter that shows a bool as "Yes" or "No"; ConvertBack throws
 * NotSupportedException, so bindings using it must not write back to the source.
 */
using Belrador.Common.Collections.YesNoCollection.Enum;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Data;

namespace Belrador.Common.Collections.YesNoCollection.Converters
{
    public class YesNoValueToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                try
                {
                    var boolValue = (bool)value;

                    if (boolValue)
                    {
                        return "Yes";
                    }
                    else
                    {
                        return "No";
                    }
                }
                catch (Exception er)
                {
                    // The failure goes to trace output, and the binding keeps its value.
                    Trace.WriteLine(er.Message);
                    return Binding.DoNothing;
                }
            }
            // Null or non-bool input yields Binding.DoNothing, so the target keeps its previous
            // text.
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
