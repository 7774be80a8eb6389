/*
 * Shows one image as a full page with a back-only footer, using the page itself as the footer's
 * navigation handler and binding context.
 */
using FFImageLoading.Forms;
using GartaTro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImagePreviewPage : InstructionBasePage

    {

        public ImagePreviewPage(ImageSource imageSource) 
        {
            InitializeComponent();
            // The source is handed to the main thread as a queued call rather than assigned
            // inline.
            Device.BeginInvokeOnMainThread(() => Image.Source = imageSource);
            footerNavView.IsOnlyBack = true;
            footerNavView.NavHandler = this;
            BindingContext = this;
        }

    }
}
