/*
 * A WPF value converter between TrayTypes and display text, using TrayTypesConverter for both
 * directions.
 */
using System;
using System.Windows.Data;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Sequence.Converters
{
    [ValueConversion(typeof(TrayTypes), typeof(string))]
    public class TrayTypesToStringConverter : IValueConverter 
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-TrayTypes value shows as an empty string.
            if (value == null || !(value is TrayTypes))
            {
                return string.Empty;
            }

            return TrayTypesConverter.ToString((TrayTypes)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only null maps to TrayTypes.None here; an empty string is still passed on to
            // TrayTypesConverter.FromString.
            if (value == null)
            {
                return TrayTypes.None;
            }

            return TrayTypesConverter.FromString(value.ToString());

        }
    }
}
