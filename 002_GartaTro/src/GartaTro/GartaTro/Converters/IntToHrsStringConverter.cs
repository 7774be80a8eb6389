using System;
using System.Globalization;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// This class is used to convert an double to human readable hour format.
    /// </summary>
    public class IntToHrsStringConverter : IValueConverter
    {
        /// <summary>
        /// Convert a integer into hours-(Return this integer + "hr/s") otherwise returns a string "Never".
        /// </summary>
        /// <param name="value">Integer.</param>
        /// <param name="targetType">Target type of the integer.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        /// <returns>return the human readable integer or never.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Accepts any numeric value or numeric string. Null converts to 0 and shows as Never.
            double intValue = System.Convert.ToDouble(value);
            if(intValue==0)
            {
                return GartaTro.Locale.Strings.Never_String;
            }

            // 0.15 and 0.30 mean 15 and 30 minutes, not fractions of an hour. They must match
            // these doubles exactly.
            if(intValue == 0.15)
            {
                return string.Format(GartaTro.Locale.Strings.Minutes_String,15);
            }

            if (intValue == 0.30)
            {
                return string.Format(GartaTro.Locale.Strings.Minutes_String, 30);
            }

            // Every other value goes to the hour text unchanged, e.g. 2 or 1.5.
            return string.Format(GartaTro.Locale.Strings.Hour_String, intValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
