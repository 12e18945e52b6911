/*
 * One-way converter that turns a SequenceStatus into a colour name or a drag flag, depending on
 * whether the parameter is Foreground, Background or AllowDrag.
 */
using System;
using System.Windows.Data;
using Belrador.Common.Modules.Sequence.Enums;

namespace Brivabex.Views.Tabs.Sequence
{
	public class StatusToPropertyConvertor : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The parameter must not be null because ToString is called on it; an unknown name
			// returns null.
			switch (parameter.ToString())
			{
				case "Foreground":

					if ((SequenceStatus)value == SequenceStatus.Error) {
						return "Red";
					}
					if ((SequenceStatus)value == SequenceStatus.Running)
					{
						return "Green";
					}
					return "Black";
				case "Background":

					if ((SequenceStatus)value == SequenceStatus.Error)
					{
						return "LightPink";
					}
					if ((SequenceStatus)value == SequenceStatus.None)
					{
						return "WhiteSmoke";
					}
					if ((SequenceStatus)value == SequenceStatus.Running)
					{
						return "LightGreen";
					}

					// Statuses other than Error, None and Running get no background value.
					return null;
				// Only None and Error block dragging; every other status, Running included, allows
				// it.
				case "AllowDrag":
					if ((SequenceStatus)value == SequenceStatus.None)
					{
						return false;
					}
					if ((SequenceStatus)value == SequenceStatus.Error)
					{
						return false;
					}
					return true;
				default: return null;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
