using System;
using System.Globalization;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// This class is used to convert the temperature value from Farenheit to Celcius.
    /// </summary>
    public class FarenhietToCelciusConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Parsing uses the current thread culture rather than the culture argument; text that
            // does not parse is returned unchanged.
            if (double.TryParse(value.ToString(), out double farenheitValue))
            {
                // For example 212 becomes 100 and 32 becomes 0.
                return UnitConverters.FahrenheitToCelsius(farenheitValue);
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
