using System;
using System.Globalization;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// This class is used to display style of button if the button is selected.
    /// </summary>
    public class ButtonStyleConvertor : IValueConverter
    {
        /// <summary>
        /// The value must be a bool, or the cast throws. True maps to the selected style and false
        /// to the unselected style.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var val = (bool)value;
            if (val)
            {
                return Application.Current.Resources["selectedButtonStyle"];
            }
            else
            {
                return Application.Current.Resources["unselectedButtonStyle"];
            }
        }

        /// <summary>
        /// The reverse binding ignores its input and always yields true.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true;
        }
    }
}
