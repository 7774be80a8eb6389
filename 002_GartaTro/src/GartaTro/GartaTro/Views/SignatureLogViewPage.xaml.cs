/*
 * Shows a signature image on a back-only page by turning a base64 string into an image source and
 * making it the page's binding context.
 */
using GartaTro.Extensions;
using GartaTro.Locale;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignatureLogViewPage : InstructionBasePage
    {
        public SignatureLogViewPage(string ImageBase64String)
        {
            InitializeComponent();
            footerNavView.NavHandler = this;
            footerNavView.IsOnlyBack = true;
            NavTitleText = Strings.SignatureLogPage_Title;

            // Queued onto the main thread, so the binding context is set after the constructor
            // returns rather than inside it.
            MainThread.BeginInvokeOnMainThread(() => BindingContext = ImageBase64String.GetImageSourceFromBase64String());
        }
    }
}
