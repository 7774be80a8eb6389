using System;
using System.Globalization;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// Picks the list cell card style: highlighted when the cell is selected.
    /// </summary>
    public class CellBackgroundSelectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything but a boolean true, including null, counts as not selected and gets the
            // ListCellCard style.
            var isSelected = value is bool boolValue && boolValue;
            return Application.Current.Resources[isSelected ? "HighlightListCellCard" : "ListCellCard"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
