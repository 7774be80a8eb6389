/*
 * Shows a view only when the selected tab index matches the name given as the parameter: index 0
 * pairs with the localized New string and index 1 with the localized Existing string, compared
 * ignoring case.
 */
using GartaTro.Locale;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// This converter is used to convert the selected tab index to visibility of views.
    /// </summary>
    public class TraceabilityTabVisibilityConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unparsable input yields 0 and so counts as the New tab; for example, "1" with the
            // Existing name returns true.
            int.TryParse(value.ToString(), out int itemIndex);
            if ((itemIndex == 0 && parameter.ToString().Equals(Strings.TraceabilityPage_New, StringComparison.OrdinalIgnoreCase))
                || (itemIndex == 1 && parameter.ToString().Equals(Strings.TraceabilityPage_Existing, StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
