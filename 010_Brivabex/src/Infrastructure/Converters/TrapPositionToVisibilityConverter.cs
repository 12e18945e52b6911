/*
 * Shows an element only when the bound TrapValvePositions value equals the position passed as the
 * converter parameter. Null inputs, other value types and mismatches all return Hidden, which
 * keeps the element's layout space.
 */
using Brivabex.Infrastructure.Enums;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Brivabex.Infrastructure.Converters
{
    public class TrapPositionToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TrapValvePositions position;

            if (value == null)
                return Visibility.Hidden;
            if (parameter == null)
                return Visibility.Hidden;

            if (value is TrapValvePositions)
            {
                position = (TrapValvePositions)value;
                // The parameter must be a boxed TrapValvePositions; any other type, such as a
                // plain string, makes this cast throw.
                var targetPosition = (TrapValvePositions)parameter;
                if (position == targetPosition)
                    return Visibility.Visible;
                else
                    return Visibility.Hidden;
            }

            return Visibility.Hidden;
        }

        /// <summary>
        /// Throws, so the converter supports one-way bindings only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IValueConverter Members
    }
}
