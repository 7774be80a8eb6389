/*
 * Shows any bound value, usually an enum member, as its ToString text, and ConvertBack returns its
 * input as is.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// Shows an enum value by its name.
    /// </summary>
    public class EnumToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The null-conditional call turns a null binding into null text instead of throwing.
            return value?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
