/*
 * Picks the caption for a diagnostic button from the valve name in the converter parameter and the
 * bound E7200Types value. The caption differs only between the CTS type and every other type.
 */
using Brivabex.Infrastructure.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Brivabex.Infrastructure.Converters
{
    public class E7200DiagnosticButtonLabelConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing value or parameter yields "None" before any cast is attempted.
            if (value == null) return "None";
            if (parameter == null) return "None";

            string valveName = parameter.ToString();
            // Unboxing cast: a value that is not an E7200Types throws.
            E7200Types e7200Type = (E7200Types)value;

            // Upper-casing makes the name match case-insensitive, so "m1" gives the same caption
            // as "M1".
            switch (valveName.ToUpper())
            {
                // Both branches return "Inject", so the caption here is the same for every type.
                case "INJECT":
                    if (e7200Type == E7200Types.Is7200Cts)
                        return "Inject";
                    return "Inject";

                case "M1":
                    if (e7200Type == E7200Types.Is7200Cts)
                        return "M1 Fan";
                    else
                        return "Cryo M1";

                case "M2":
                    if (e7200Type == E7200Types.Is7200Cts)
                        return "M2 Fan";
                    else
                        return "Cryo M2";
            }

            // Any other name, such as "M3", gives "Unknown".
            return "Unknown";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IValueConverter Members
    }
}
