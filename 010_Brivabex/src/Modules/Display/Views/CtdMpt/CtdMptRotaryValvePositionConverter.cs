/*
 * Turns a loop or trap valve position into display text for a view, using the enum member names
 * unchanged.
 */
using Brivabex.Infrastructure.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Brivabex.Modules.Display.Views.CtdMpt
{
    public class CtdMptRotaryValvePositionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Pattern matching on the runtime type picks the branch. Null, or any other type such
            // as a boxed int, returns the text "Error" rather than throwing.
            switch (value)
            {
                case LoopValvePositions loopPosition:
                    return loopPosition.ToString();
                case TrapValvePositions trapPosition:
                    return trapPosition.ToString();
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
