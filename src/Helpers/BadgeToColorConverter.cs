using System;
using System.Globalization;
using Xamarin.Forms;

namespace lanvaNix.Helpers
{
    public class BadgeToColorConverter : IValueConverter
    {
        #region IValueConverter implementation

        /// <summary>
        /// Converts the badge count to a color.
        /// </summary>
        /// <returns>The color for the badge.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The unboxing cast accepts only a boxed int; null, long or string values throw
                // and are caught below.
                int count = (int)value;
                // A zero count shows a neutral grey badge; any other value, negative included,
                // gets the highlight colour.
                if (count == 0)
                {
                    return Color.LightGray;
                }
                else
                {
                    return Color.FromHex("#f03661");
                }
            }
            catch
            {
                //shouldn't happen
            }
            // Reached only when the cast fails, so an unusable value leaves the badge transparent.
            return Color.Transparent;
        }

        /// <summary>
        /// Converts back.
        /// </summary>
        /// <returns>The back.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns the value unchanged, so no badge count is ever recovered from a colour.
            return value;
        }
        #endregion
    }
}
