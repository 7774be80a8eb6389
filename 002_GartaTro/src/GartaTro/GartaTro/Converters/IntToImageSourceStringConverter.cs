using System;
using System.Globalization;
using GartaTro.Enums;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// Picks the icon resource of a notification type id: a triangle for an alarm, a notification icon for an alert.
    /// </summary>
    public class IntToImageSourceStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value other than the Alarm id, including null or a non-int, gets the
            // notification icon.
            return value is int typeId && typeId == (int)NotificationsTypes.Alarm ? SvgConstants.AlertTriangeIcon : SvgConstants.NotificationIcon;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
