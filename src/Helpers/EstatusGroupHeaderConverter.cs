using System;
using System.Globalization;
using Xamarin.Forms;

namespace lanvaNix.Helpers
{
    /// <summary>
    /// Shows a receptions group key without its sort prefix: "A_Disponible" gives "Disponible".
    /// </summary>
    public class EstatusGroupHeaderConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var key = value as string ?? string.Empty;
            return key.StartsWith("A_") || key.StartsWith("Z_") ? key.Substring(2) : key;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
