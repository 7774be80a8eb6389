/*
 * Converts a bound base64 string to an image source through the GetImageSourceFromBase64String
 * extension, and ConvertBack returns its input as is.
 */
using System;
using System.Globalization;
using GartaTro.Extensions;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// Turns a base64 image string into an ImageSource.
    /// </summary>
    public class Base64ToImageSource : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that isn't a string reaches the extension as null.
            return (value as string).GetImageSourceFromBase64String();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
