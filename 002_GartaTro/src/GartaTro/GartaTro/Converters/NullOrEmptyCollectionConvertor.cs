using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// This class is used to convert the collection into boolean value depending on null,empty values.
    /// </summary>
    public class NullOrEmptyCollectionConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {            
            // True only for a non-null ICollection with at least one item. Null, empty, or a plain
            // IEnumerable gives false.
            return !(!(value is ICollection collection) || collection.Count == 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
