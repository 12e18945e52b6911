/*
 * Maps a StatusIcons binding value to Visibility by comparing it with the converter parameter, so
 * several icons can share one source and each shows only when its parameter matches.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Belrador.Common.Controls.Indicators
{
  public class StatusIconToVisibilityConverter : IValueConverter
  {

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null)
        return Visibility.Collapsed;

      if (parameter == null)
        return Visibility.Collapsed;

      if (!(value is StatusIcons))
        return Visibility.Collapsed;

      if (!(parameter is StatusIcons))
        return Visibility.Collapsed;

      StatusIcons status = (StatusIcons)value;
      StatusIcons param = (StatusIcons)parameter;

      // Null or non-StatusIcons input on either side has already returned Collapsed, so only an
      // exact match, such as None with None, is Visible.
      if (status == param)
        return Visibility.Visible;

      return Visibility.Collapsed;
    }

    /// <summary>
    /// Throwing here makes the conversion one-way.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
