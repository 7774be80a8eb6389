/*
 * Decides whether a tab's view is visible from the selected tab index and the tab name passed as
 * the converter parameter: index 0 shows the localized Cabinets tab and index 1 the localized
 * Alarms tab.
 */
using GartaTro.Locale;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// This class is used to convert the type of element to display the tab.
    /// </summary>
    public class RefrigerationTabVisibilityConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that does not parse leaves itemIndex at 0, so it behaves like the first tab.
            int.TryParse(value.ToString(), out int itemIndex);
            if ((itemIndex == 0 && parameter.ToString().Equals(Strings.Global_Cabinets, StringComparison.OrdinalIgnoreCase))
                || (itemIndex == 1 && parameter.ToString().Equals(Strings.Global_Alarms, StringComparison.OrdinalIgnoreCase)))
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
