/*
 * Turns loop or trap valve positions into display text. Trap position M2M3 is shown as "M2GC", and
 * every other position keeps its enum name.
 */
using Brivabex.Infrastructure.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Brivabex.Modules.Display.Views.Cts
{
    public class CtsRotaryValvePositionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Example: loop Inline gives "Inline", trap M1M2 gives "M1M2", and trap M2M3 gives
            // "M2GC". Null, or a value of another type, gives "Error".
            switch (value)
            {
                case LoopValvePositions loopPosition:
                    return loopPosition.ToString();
                case TrapValvePositions trapPosition:
                    var trapPos = (TrapValvePositions)value;
                    return trapPos == TrapValvePositions.M2M3 ? "M2GC" : trapPos.ToString();
                default:
                    return "Error";
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
