using System;
using System.Globalization;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// Picks the list cell text colour: white on the highlighted card of a selected cell, else black.
    /// </summary>
    public class CellSelectionTextColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything but a boolean true, including null, gives primaryBlack; both keys must
            // exist in the application resources.
            var isSelected = value is bool boolValue && boolValue;
            return Application.Current.Resources[isSelected ? "primaryWhite" : "primaryBlack"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
