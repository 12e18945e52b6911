/*
 * Binding converter that turns a bool source into YesNoTypes in Convert and a YesNoTypes back into
 * a bool in ConvertBack, delegating both to YesNoTypesConverter. Input of any other type,
 * including null, yields Binding.DoNothing, which leaves the target unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Belrador.Common.Collections.YesNoCollection.Enum;
using System.Diagnostics;

namespace Belrador.Common.Collections.YesNoCollection.Converters
{
    public class YesNoValueToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                try
                {
                    var boolValue = (bool)value;
                    return YesNoTypesConverter.ToYesNoTypes(boolValue);
                }
                catch (Exception er)
                {
                    // A conversion failure is only traced, and then the binding is left as it is.
                    Trace.WriteLine(er.Message);
                    return Binding.DoNothing;
                }
            }
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is YesNoTypes)
            {
                try
                {
                    var yesNoType = (YesNoTypes)value;
                    // Only Yes gives true; No and Error both give false.
                    return YesNoTypesConverter.ToBoolean(yesNoType);
                }
                catch (Exception er)
                {
                    Trace.WriteLine(er.Message);
                    return Binding.DoNothing;
                }
            }
            return Binding.DoNothing;
        }
    }
}
