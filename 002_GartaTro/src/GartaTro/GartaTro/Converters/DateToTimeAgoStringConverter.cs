using System;
using System.Globalization;
using GartaTro.Extensions;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// This class is used to convert the date into approx human readable time format.
    /// </summary>
    public class DateToTimeAgoStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;

            // Null yields an empty string. Any other non-DateTime value throws on the cast.
            if (value != null)
            {
                DateTime myDate = (DateTime)value;
                // TimeAgo measures against DateTime.Now, so the value is made local first. A value
                // of kind Unspecified is treated as UTC here.
                result = myDate.ToLocalTime().TimeAgo();
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
