/*
 * Turns valve positions into display text. Loop Inline shows as "Load" and Flush as "Inject", trap
 * M2M3 shows as "M2GC", and every other position keeps its enum name.
 */
using Brivabex.Infrastructure.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Brivabex.Modules.Display.Views.CtsC2
{
    public class CtsC2RotaryValvePositionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case LoopValvePositions loopPosition:
                    // Only Inline and Flush are renamed. Off and Unknown fall to the default
                    // branch and show as "Off" and "Unknown".
                    switch (loopPosition)
                    {
                        case LoopValvePositions.Inline:
                            return "Load";
                        case LoopValvePositions.Flush:
                            return "Inject";
                        default:
                            return loopPosition.ToString();
                    }
                case TrapValvePositions trapPosition:
                    var trapPos = (TrapValvePositions)value;
                    return trapPos == TrapValvePositions.M2M3 ? "M2GC" : trapPos.ToString();
                // Null, or a value of any type other than the two valve enums, yields "Error".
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
