using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Brivabex.Views.Converters
{
	/// <summary>
	/// Paints a true flag red (App.xaml's TrueToRedConverter, used where a file or entry has an
	/// error); anything else leaves the property to its style.
	/// </summary>
	public class TrueToRedConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool flag && flag ? Brushes.Red : DependencyProperty.UnsetValue;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
