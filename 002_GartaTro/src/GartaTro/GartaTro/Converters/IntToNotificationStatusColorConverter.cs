/*
 * Picks the display color for a notification list item: alarm-type notifications are green once
 * dismissed and use the alarm outline color otherwise, while every other type uses the primary
 * black resource.
 */
using GartaTro.Enums;
using GartaTro.Models;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// This class is used to assigned the color based on priority level.
    /// </summary>
    public class IntToNotificationStatusColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var priorityColor = new Color();
            // Any value that is not a NotificationsListDisplayModel, including null, returns the
            // default-constructed Color set above.
            if (value is NotificationsListDisplayModel notificationsListDisplayModel)
            {
                if (notificationsListDisplayModel.NotificationTypeID == (int)NotificationsTypes.Alarm)
                {
                    // Anything other than an IsDismissed of exactly true gives the alarm outline
                    // color.
                    priorityColor = notificationsListDisplayModel.IsDismissed == true ? Color.Green : (Color)Application.Current.Resources["alarmImageOutLineColor"];
                }
                else
                {
                    priorityColor = (Color)Application.Current.Resources["primaryBlack"];
                }
            }

            return priorityColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
