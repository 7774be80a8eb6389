using System;
using System.Globalization;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// This class is used to convert a boolean value into a grid length (visible when true).
    /// </summary>
    public class SiteBooleanToVisibilityConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            (bool hasLength, bool isTrue) = value switch
            {
                bool bVal => (true, bVal),                
                _ => (false, false),
            };

            // Null or non-bool input collapses the row to zero height. True gives a star row
            // sharing the remaining space.
            return hasLength && isTrue ? new GridLength(1, GridUnitType.Star) : new GridLength(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
