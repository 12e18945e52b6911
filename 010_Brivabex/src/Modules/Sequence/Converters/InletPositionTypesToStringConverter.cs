/*
 * A WPF value converter that turns an InletPositionTypes value into display text and back,
 * delegating both directions to InletPositionTypesConverter.
 */
using System;
using System.Windows.Data;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Sequence.Converters
{
    [ValueConversion(typeof(InletPositionTypes), typeof(string))]
    public class InletPositionTypesToStringConverter : IValueConverter 
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or anything other than an InletPositionTypes value shows as an empty string
            // rather than reaching the helper's cast.
            if (value == null || !(value is InletPositionTypes))
            {
                return string.Empty;
            }

            return InletPositionTypesConverter.ToString((InletPositionTypes)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both null and an empty or blank-to-string input map back to
            // InletPositionTypes.Empty, so clearing the text yields that member instead of calling
            // FromString.
            if (value == null || string.IsNullOrEmpty(value.ToString()))
            {
                return InletPositionTypes.Empty;
            }

            return InletPositionTypesConverter.FromString(value.ToString());
            
        }
    }
}
