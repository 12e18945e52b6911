/*
 * Shows an element only when the bound LoopValvePositions value equals the position given as the
 * converter parameter. Every other case returns Hidden, which keeps the element's layout space.
 */
using Brivabex.Infrastructure.Enums;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Brivabex.Infrastructure.Converters
{
    public class LoopValvePositionToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            LoopValvePositions position;

            if (value == null)
                return Visibility.Hidden;
            if (parameter == null)
                return Visibility.Hidden;

            if (value is LoopValvePositions)
            {
                position = (LoopValvePositions)value;
                // The parameter must be a boxed LoopValvePositions; a string or any other type
                // makes this cast throw InvalidCastException.
                var targetPosition = (LoopValvePositions)parameter;
                if (position == targetPosition)
                    return Visibility.Visible;
                else
                    return Visibility.Hidden;
            }

            return Visibility.Hidden;
        }

        /// <summary>
        /// Throws, so only one-way bindings can use this converter.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
