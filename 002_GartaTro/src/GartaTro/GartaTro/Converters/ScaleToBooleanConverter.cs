using System;
using System.Globalization;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// This class is used to convert a double value to a boolean value.
    /// </summary>
    public class ScaleToBooleanConverter : IValueConverter
    {
        /// <summary>
        /// True only for a boxed double exactly equal to 1. A float, an int or null gives false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is double d) ? (d == 1) : false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
