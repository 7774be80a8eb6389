/*
 * A signature canvas that, after each completed stroke, renders the whole drawing as PNG. It
 * stores the result as a Base64 string in a two-way bindable property, so a bound source always
 * holds the latest image.
 */
using System;
using System.Threading.Tasks;
using GartaTro.Extensions;
using SignaturePad.Forms;
using Xamarin.Forms;

namespace GartaTro.Views
{
    public class SignaturePad : SignaturePadView
    {
        public static readonly BindableProperty Base64ImageProperty = BindableProperty.Create(
            propertyName: "Base64Image",
            returnType: typeof(string),
            declaringType: typeof(SignaturePad),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.TwoWay);

        public SignaturePad()
        {
            // The pad runs this command when a stroke finishes.
            StrokeCompletedCommand = new Command(async () => await OnStrokeComplete());
            // Empty caption and prompt hide the pad's built-in texts.
            CaptionText = PromptText = string.Empty;
            BackgroundColor = Color.Transparent;
            VerticalOptions = LayoutOptions.FillAndExpand;
        }

        private async Task OnStrokeComplete()
        {
            var imageStream = await GetImageStreamAsync(SignatureImageFormat.Png);
            // Assigning through the property setter propagates the new string to a two-way
            // binding.
            Base64Image = imageStream.GetBase64FromStream();
        }

        public string Base64Image
        {
            get
            {
                // Returns the empty-string default until the first stroke completes.
                return GetValue(Base64ImageProperty).ToString();
            }
            set
            {
                SetValue(Base64ImageProperty, value);
            }
        }
    }
}
