/*
 * Binding converter from YesNoTypes to Visibility: Yes shows and No collapses, and the converter
 * parameter "INVERSE" swaps the two. Any other input, whether another YesNoTypes value, a
 * different type or null, is shown as Visible whatever the parameter. ConvertBack throws
 * NotSupportedException, so the binding must be one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Belrador.Common.Collections.YesNoCollection.Enum;

namespace Belrador.Common.Collections.YesNoCollection.Converters
{
    public class YesNoValueToVisibilityConverter : IValueConverter
    {
        private const string INVERSE_BOOL_LOGIC = "INVERSE";

        private const string REGULAR_BOOL_LOGIC = "REGULAR";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Without a parameter the regular mapping applies.
            var convertLogic = REGULAR_BOOL_LOGIC;

            if (parameter != null)
            {
                // Upper-casing makes the match case-insensitive, so "inverse" and "Inverse" both
                // select the swapped mapping.
                convertLogic = parameter.ToString().ToUpper();
            }

            bool isBoolInvert;
            switch (convertLogic)
            {
                case REGULAR_BOOL_LOGIC:
                    {
                        isBoolInvert = false;
                        break;
                    }
                case INVERSE_BOOL_LOGIC:
                    {
                        isBoolInvert = true;
                        break;
                    }
                // Unrecognized parameter text falls back to the regular mapping rather than
                // failing.
                default:
                    {
                        isBoolInvert = false;
                        break;
                    }
            }

            if (value is YesNoTypes)
            {
                var yesNoTypes = (YesNoTypes) value;

                switch (yesNoTypes)
                {
                    case YesNoTypes.No:
                        {
                            if (isBoolInvert)
                            {
                                return Visibility.Visible;
                            }

                            return Visibility.Collapsed;
                        }
                    case YesNoTypes.Yes:
                        {
                            if (isBoolInvert)
                            {
                                return Visibility.Collapsed;
                            }

                            return Visibility.Visible;
                        }

                    // Values other than Yes and No, such as Error, stay visible.
                    default:
                        {
                            return Visibility.Visible;
                        }
                }
            }

            // Non-YesNoTypes input, including null, is never collapsed.
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
