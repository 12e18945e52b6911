/*
 * Converts a bound value to motor steps at 4000 steps per inch, one way only: "1.5" gives 6000,
 * and input that does not parse as a number gives an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Belrador.Instruments.AutoSamplers.E7650.Converters
{
	public class InchesToStepsConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			double result = 0;
			// Parses with the thread's current culture, not the culture argument.
			if(double.TryParse(value.ToString(), out result))
			{
				return 4000 * result;
			}
			return string.Empty; 
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
