/*
 * WPF converter that shows an element when the bound E7200Types value matches the type given as
 * ConverterParameter. It treats Is7200 and Is7200WithLoop as one group.
 */
using Brivabex.Infrastructure.Enums;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Brivabex.Modules.Display.Converters
{
    public class E7200ValueToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both value and parameter must be boxed E7200Types, or Binding.DoNothing leaves the
            // target unchanged. A parameter written as plain text in XAML is a string, so it falls
            // through too. Example: value Is7200WithLoop with parameter Is7200 gives Visible; any
            // other mismatch gives Collapsed.
            if (value is E7200Types typeValue && parameter is E7200Types typeParameter)
            {
                if (typeValue == typeParameter)
                    return Visibility.Visible;
                if ((typeValue == E7200Types.Is7200 || typeValue == E7200Types.Is7200WithLoop))
                {
                    if (typeParameter == E7200Types.Is7200 || typeParameter == E7200Types.Is7200WithLoop)
                        return Visibility.Visible;
                    return Visibility.Collapsed;
                }
                return Visibility.Collapsed;
            }
            return Binding.DoNothing;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
