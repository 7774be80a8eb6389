using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// True when a data source has nothing to show (null, an empty collection or a zero count), for "no data" labels.
    /// </summary>
    public class CollectionDataSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A count is tested first because an int is not an IEnumerable.
            if (value is int count)
            {
                return count == 0;
            }

            // Null and other non-enumerable values count as empty; Any() stops at the first item.
            return !(value is IEnumerable items) || !items.Cast<object>().Any();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
