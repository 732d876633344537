/*
 * Inverts a bound bool so a view can react when a flag is false; any value that is not a bool
 * converts to true.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace lanvaNix.Helpers
{
    public class BooleanInvertConverter : IValueConverter
    {
        #region IValueConverter implementation

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                return !(bool)value;
            }
            // Null or non-bool input lands here, so an unset binding yields true.
            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        #endregion
    }
}
