using System;
using System.Globalization;
using Xamarin.Forms;

namespace lanvaNix.Helpers
{
    public class MenuItemToColorConverter : IValueConverter
    {
        #region IValueConverter implementation

        /// <summary>
        /// Converts the selected state of a menu item to a color.
        /// </summary>
        /// <returns>The color for the menu item.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The templates bind IsSelected, so the value is the item's flag; a null value or
                // any other type throws and is caught below.
                bool selected = (bool)value;
                if (selected)
                {
                    // Same highlight colour BadgeToColorConverter uses for nonzero counts, so both
                    // should be changed together.
                    return Color.FromHex("#f03661");
                }
                else
                {
                    return Color.LightGray;
                }
            }
            catch
            {
                //shouldn't happen
            }
            // Reached only when value is not a bool, leaving the item transparent.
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
            // Returns the value unchanged, so no selection state is ever recovered from a colour.
            return value;
        }
        #endregion
    }
}
