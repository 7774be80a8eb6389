/*
 * A cached image view that takes its picture from a data-URI style Base64 string instead of a file
 * or URL. Setting Base64String decodes the text after the first comma and swaps Source for a
 * stream over those bytes.
 */
using System;
using System.IO;
using SkiaSharp;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace MobileComponents
{
    public class ExtendedImageView : CachedImage
    {

        public static readonly BindableProperty Base64StringProperty =
            BindableProperty.Create(nameof(Base64String), typeof(string), typeof(ExtendedImageView), null, BindingMode.OneWay, null, Base64StringPropertyChanged);

        /// <summary>
        /// Null, empty or whitespace values and strings without a comma leave Source unchanged. For
        /// "data:image/png;base64,&lt;payload&gt;" only &lt;payload&gt; is decoded; anything after
        /// a second comma is ignored. Convert.FromBase64String throws FormatException on invalid
        /// Base64.
        /// </summary>
        private static void Base64StringPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as ExtendedImageView;
            if (newValue is string value && !string.IsNullOrWhiteSpace(value))
            {
                var parts = value.Split(',');
                if (parts.Length > 1)
                {
                    var Base64Stream = Convert.FromBase64String(parts[1]);
                    // The bytes are decoded once, and every call of the factory wraps them in a
                    // fresh MemoryStream, so the image can be loaded again.
                    control.Source = ImageSource.FromStream(() => new MemoryStream(Base64Stream));
                }
            }
        }

        // Property for Base64 String
        public string Base64String
        {
            get => (string)GetValue(Base64StringProperty);
            set => SetValue(Base64StringProperty, value);
        }
    }
}
