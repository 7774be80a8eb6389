/*
 * Maps a bool binding value to a button style from the application resources, giving the flat
 * button style for true and the disabled flat style for false.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// This class is used to display style of button based on enable status.
    /// </summary>
    public class ButtonStateChangeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unbox needs a boxed bool, so null or any other type throws here.
            var val = (bool)value;
            if (val)
            {
                return Application.Current.Resources["flatButton"];
            }
            else
            {
                return Application.Current.Resources["disabledFlatButton"];
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {            
            return true;
        }
    }
}
